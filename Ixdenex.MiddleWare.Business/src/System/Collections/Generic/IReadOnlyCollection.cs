/*
 * Declares an enumerable sequence that also reports how many elements it holds.
 */
namespace System.Collections.Generic {
 public interface IReadOnlyCollection<T> : IEnumerable<T>, IEnumerable {
  int Count {
   get;
  }
 }
}
