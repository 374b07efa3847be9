using System;
using System.Collections.Generic;
using System.Linq;

namespace SyveBex.CiscoSwitchHealthMonitor.View.Utilities {
	/// <summary>
	/// Associates a value with two keys. Retrieval operations can only be performed with both keys, when either one is omitted
	/// an exception is thrown. There is no way to modify the objects once stored.
	/// </summary>
	/// <typeparam name="TKey1">The first key type.</typeparam>
	/// <typeparam name="TKey2">The second key type.</typeparam>
	/// <typeparam name="TValue">The value type.</typeparam>
	public class TwoKeyDictionary<TKey1, TKey2, TValue> {
		/// <summary>
		/// Keys are wrapped in an unordered Pair, so (a, b) and (b, a) address the same entry when
		/// both key types can hold both values.
		/// </summary>
		private readonly Dictionary<Pair, TValue> dictionary;

		/// <summary>
		/// Gets an item from the dictionary. The key has to be both complete and compliant to the type <c>TKey</c>, 
		/// you cannot specify only one of them.
		/// </summary>
		public TValue this[TKey1 key1, TKey2 key2] {
			get {
				// The null checks come before the Pair is built because Pair.GetHashCode calls
				// GetHashCode on both keys.
				if (key1 == null) {
					throw new ArgumentNullException("The key1 argument is null.");
				}
				if (key2 == null) {
					throw new ArgumentNullException("The key2 argument is null.");
				}
				// An absent pair throws KeyNotFoundException; call ContainsKey first when a miss
				// is expected.
				return dictionary[new Pair(key1, key2)];
			}
		}

		/// <summary>
		/// Creates a new instance of the dictionary.
		/// </summary>
		public TwoKeyDictionary() {
			dictionary = new Dictionary<Pair, TValue>();
		}

		/// <summary>
		/// Determines whether the dictionary contains a specified key.
		/// </summary>
		/// <param name="key1">The first key.</param>
		/// <param name="key2">The second key.</param>
		/// <returns>true if the dictionary contains a key, false if it doesn't.</returns>
		/// <exception cref="ArgumentNullException">Thrown when one of the the keys is null.</exception>
		public bool ContainsKey(TKey1 key1, TKey2 key2) {
			if (key1 == null) {
				throw new ArgumentNullException("The key1 argument is null.");
			}
			if (key2 == null) {
				throw new ArgumentNullException("The key2 argument is null.");
			}
			return dictionary.ContainsKey(new Pair(key1, key2));
		}

		/// <summary>
		/// Adds a value to the collection. The set of keys has to be unique, the same as in the case of regular <see cref="Dictionary{TKey,TValue}"/>.
		/// </summary>
		/// <param name="key1">The first key.</param>
		/// <param name="key2">The second key.</param>
		/// <param name="value">The value to be stored.</param>
		public void Add(TKey1 key1, TKey2 key2, TValue value) {
			// Unlike the indexer, Add does not check for null, so a null key fails inside
			// Pair.GetHashCode instead. A pair equal to a stored one, in either order, throws
			// ArgumentException.
			dictionary.Add(new Pair(key1, key2), value);
		}

		/// <summary>
		/// Clears all the items stored in the collection.
		/// </summary>
		public void Clear() {
			dictionary.Clear();
		}

		/// <summary>
		/// Pairs two keys into a single one to work with regular <see cref="Dictionary{TKey,TValue}"/>. Implements so-called
		/// unordered pair.
		/// It means that two instances of the pair are equal when the first key from the first pair equals either the first or the second key from the second pair,
		/// the second key from the first pair equals either the first or the second key from the second one.
		/// </summary>
		private struct Pair {
			private readonly TKey1 first;
			private readonly TKey2 second;

			/// <summary>
			/// The first key.
			/// </summary>
			public TKey1 First {
				get { return first; }
			}

			/// <summary>
			/// The second key.
			/// </summary>
			public TKey2 Second {
				get { return second; }
			}

			/// <summary>
			/// Creates a new instance of the pair with two keys.
			/// </summary>
			/// <param name="first">The first key.</param>
			/// <param name="second">The second key.</param>
			public Pair(TKey1 first, TKey2 second) {
				this.first = first;
				this.second = second;
			}

			/// <summary>
			/// Calculates hash code by calculating an XOR from hash codes of the keys.
			/// </summary>
			/// <returns>The hash code of the pair.</returns>
			public override int GetHashCode() {
				// XOR is symmetric, so swapped keys give the same hash, which the unordered Equals
				// below requires. Equal keys hash to 0, for example 5 ^ 5 = 0.
				return first.GetHashCode() ^ second.GetHashCode();
			}

			/// <summary>
			/// Compares another object to this instance of the pair.
			/// </summary>
			/// <param name="obj">The object to be compared to the pair</param>
			/// <returns>true if the calling pair is equal to the specified one, false otherwise.</returns>
			/// <see cref="TwoKeyDictionary{TKey1,TKey2,TValue}.Pair"/>
			public override bool Equals(object obj) {
				if (obj is Pair) {
					Pair that = (Pair)obj;
					// Equality accepts both the direct and the crossed match; the crossed match
					// can only succeed when values of TKey1 and TKey2 can compare as equal.
					if ((first.Equals(that.first) && second.Equals(that.second)) || (first.Equals(that.second) && second.Equals(that.first))) {
						return true;
					} else {
						return false;
					}
				} else {
					return false;
				}
			}
		}
	}
}
