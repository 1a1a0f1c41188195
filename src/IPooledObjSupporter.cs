/*
 * Pooled objects must offer Reset along with Dispose from IDisposable.
 */
using System;

public interface IPooledObjSupporter : IDisposable
{
	void Reset();
}
