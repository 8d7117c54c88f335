/*
 * Gives the debugger a flat view of an IProducerConsumerCollection. Each read of Items copies the
 * wrapped collection into a new array.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Internal;
namespace System.Collections.Concurrent
{
	internal sealed class IProducerConsumerCollectionDebugView<T>
	{
		private readonly IProducerConsumerCollection<T> _collection;

		public IProducerConsumerCollectionDebugView(IProducerConsumerCollection<T> collection)
		{
			if (collection == null)
			{
				throw new ArgumentNullException("collection");
			}
			_collection = collection;
		}

		/// <summary>
		/// RootHidden shows the array elements directly under the collection rather than under an
		/// Items node.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		public T[] Items
		{
			get
			{
				return _collection.ToArray();
			}
		}
	}
}
