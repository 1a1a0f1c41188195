/*
 * Declares an internal five-value enum and two delegates, one untyped and one generic, that write
 * an object to a JsonWriter.
 */
using LitJson;

namespace LANLAZA.Data.LitJson
{
	internal enum Condition
	{
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}

	internal delegate void ExporterFunc(object obj, JsonWriter writer);

	public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
}
