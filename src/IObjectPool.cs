/*
 * Defines an object pool contract: set up with a type, constructor arguments and min and max
 * counts, then rent objects and return them by hash code.
 */
using System;

public delegate void CallBackObjPoolS();

/// <summary>
/// 对象池
/// </summary>
public interface IObjectPool
{
	bool Initialize(Type obj, object[] cAras, int minNum, int maxNum);
	object RentObject();
	void GiveBackObject(int objHashCode);
	void Dispose();

	int MinObjCount { get; }
	int MaxObjCount { get; }
	int CurObjCount { get; }
	int IdleObjCount { get; }

	event CallBackObjPoolS PoolShrinked;
	event CallBackObjPoolS MemoryUseOut;
}
