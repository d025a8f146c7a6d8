/// <summary>
/// Caches a factory result in the state field, which holds either a BoxedValues marker or the
/// stored value. GetValue runs the factory under a lock while state holds KeyFirst, then stores the
/// result. A reentrant call made while the factory runs sees KeySecond or KeyThird, and so reruns
/// the factory or stores the fallback result instead. Reset returns the cache to KeyFirst.
/// </summary>
internal sealed class ThreadSafeLazy<T0, T1>
{
	private object state = BoxedValues.KeyFirst;

	public ThreadSafeLazy()
	{
	}

	public T1 GetValue(T0 argument, System.Func<T0, T1> factory, System.Func<T0, T1> fallback)
	{
		object lockObjectFirst = default(object), lockObjectSecond = default(object), lockObjectThird = default(object);
		// Two calls share a lock only when they pass the same fallback delegate, or both pass null
		// and so lock this instance.
		object lockCandidate = fallback;
		if (fallback == null)
		{
			lockCandidate = this;
		}
		object current;
		object lockObject = lockCandidate;
		current = state;
		T1 value;
		if (current == BoxedValues.KeyFirst)
		{
			global::System.Boolean lockTakenFirst = false;
			try
			{
				global::System.Threading.Monitor.Enter(lockObjectFirst = lockObject, ref lockTakenFirst);
				if (state == BoxedValues.KeyFirst)
				{
					// Marking KeySecond first lets a reentrant call on this thread, which Monitor
					// admits, see that the factory is running.
					state = BoxedValues.KeySecond;
					try
					{
						value = (factory.Invoke(argument));
					}
					catch
					{
						// Restoring KeyFirst lets a later call retry the factory.
						state = BoxedValues.KeyFirst;
						throw;
					}

					// If a reentrant call already stored a value, this result is dropped and that
					// value kept.
					if (state == BoxedValues.KeySecond)
					{
						state = typeof(T1) == typeof(global::System.Boolean) ? (global::System.Object)BoxedValues.Box((global::System.Boolean)(global::System.Object)value) : (global::System.Object)value;
					}

				}

				current = state;
			}
			finally
			{
				if (lockTakenFirst) {
					global::System.Threading.Monitor.Exit(lockObjectFirst);
				}
			}

		}
		else
		{
			if (current == BoxedValues.KeySecond)
			{
				global::System.Boolean lockTakenSecond = false;
				try
				{
					global::System.Threading.Monitor.Enter(lockObjectSecond = lockObject, ref lockTakenSecond);
					if (state == BoxedValues.KeySecond)
					{
						state = BoxedValues.KeyThird;
						try
						{
							// The factory reruns with its result discarded, and KeyThird sends a
							// further reentry to the fallback.
							factory.Invoke(argument);
						}
						catch
						{
							state = BoxedValues.KeySecond;
							throw;
						}

						if (state == BoxedValues.KeyThird)
						{
							state = fallback.Invoke(argument);
						}

					}
					else
					{
						if (state == BoxedValues.KeyFirst)
						{
							// Another thread's factory failed while this one waited, so the lookup
							// restarts, still holding the lock.
							return GetValue(argument, factory, fallback);
						}
					}

					current = state;
				}
				finally
				{
					if (lockTakenSecond) {
						global::System.Threading.Monitor.Exit(lockObjectSecond);
					}
				}

			}
			else
			{
				if (current == BoxedValues.KeyThird)
				{
					global::System.Boolean lockTakenThird = false;
					try
					{
						global::System.Threading.Monitor.Enter(lockObjectThird = lockObject, ref lockTakenThird);
						if (state == BoxedValues.KeyThird)
						{
							state = fallback.Invoke(argument);
						}
						else
						{
							if (state == BoxedValues.KeyFirst)
							{
								return GetValue(argument, factory, fallback);
							}
						}

						current = state;
					}
					finally
					{
						if (lockTakenThird) {
							global::System.Threading.Monitor.Exit(lockObjectThird);
						}
					}

				}
			}
		}

		return (T1) current;
	}

	public void Reset(System.Func<T0, T1> fallback)
	{
		global::System.Boolean lockTaken = false;
		object lockObject = default(object);
		try
		{
			object lockCandidate = fallback;
			if (fallback == null)
			{
				lockCandidate = this;
			}

			lockObject = lockCandidate;
			global::System.Threading.Monitor.Enter(lockCandidate, ref lockTaken);
			// An in-progress run keeps its marker so its completion check still matches.
			if (state != BoxedValues.KeySecond && state != BoxedValues.KeyThird)
			{
				state = BoxedValues.KeyFirst;
			}

		}
		finally
		{
			if (lockTaken) {
				global::System.Threading.Monitor.Exit(lockObject);
			}
		}
	}
}
