using System.Collections.Generic;

namespace BradaVan.Global.Threading
{
	/// <summary>A queue that may be used from several threads at once.</summary>
	public class ThreadQueue<T>
	{
		private readonly Queue<T> _queue = new Queue<T>();

		public int Count
		{
			get { lock (_queue) return _queue.Count; }
		}

		public void Enqueue(T item)
		{
			lock (_queue)
				_queue.Enqueue(item);
		}

		public T Dequeue()
		{
			lock (_queue)
				return _queue.Dequeue();
		}

		public void Clear()
		{
			lock (_queue)
				_queue.Clear();
		}
	}
}
