/*
 * Growable list over an array: _items holds the elements and _size counts the leading slots in
 * use. Capacity starts at 32 and doubles, or grows by FixedGrowUp when that is positive; only
 * Shrink and ToArray ever make the array smaller. Indexer reads out of range return default
 * instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Sytatro
{
	public class OptimizedList<T> : IList<T>
	{
		private const int _reserveNecessery = 32;
		private int _size;		// count of fillage elements 
		private T[] _items = new T[0]; // array of elements
		
		public OptimizedList()
		{
			FixedGrowUp = 0;
			// With FixedGrowUp 0 and an empty array, GrowUp asks for max(0, 0), which is raised to
			// 32.
			GrowUp();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
		
		public void Add(T item)
		{
			if (_size >= _items.Length)
				GrowUp();
			
			_items[_size++] = item;
		}
		
		public void AddRange(OptimizedList<T> items)
		{
			// Grows only when Count plus items.Count exceeds the capacity, to at least that sum, so
			// the loop cannot overrun.
			if (_size + items.Count > _items.Length)
				GrowUp(_size + items.Count);
			foreach (T item in items)
				_items[_size++] = item;
		}
		
		public bool Remove(T item)
		{
			int idx = Array.IndexOf(_items, item, 0, _size);
			if (idx >= 0) {
				RemoveAt(idx);
				return true;
			} 
			return false;
		}
		
		public void RemoveAt(int idx)
		{
			if (idx == _size - 1)
				_items[idx] = default(T);
			else {
				// Example: with size 5, idx 1 moves items 2 to 4 down one slot and clears slot 4.
				Array.Copy(_items, idx + 1, _items, idx, _size - idx - 1);
				_items[_size - 1] = default(T);
			}
			_size--;
        }
		
		public void Resize(int newSize)
		{
			Resize(newSize, true);
		}

		/// <summary>
		/// When newSize exceeds capacity, the old array is replaced by an empty one without
		/// copying, so earlier elements are lost; otherwise slots keep what they held.
		/// </summary>
		public void SetSizeDirty(int newSize)
		{
			if (newSize > _items.Length) _items = new T[newSize];
			_size = newSize;
		}

		public void Resize(int newSize, bool withClear)
		{
			CopyToNewSize(newSize, withClear);
			_size = newSize;
		}
		
		private void CopyToNewSize(int newSize, bool withClear)
		{
			// Shrinking clears slots newSize to _size - 1 only with withClear; growing copies into
			// an array of exactly newSize.
			if (newSize <= _items.Length)
			{
				if (withClear)
					for (int i = newSize; i < _size; ++i)
						_items[i] = default(T);
			}
			else {
				var newArray = new T[newSize];
				_items.CopyTo(newArray, 0);
				_items = newArray;
			}
		}
		
		public int Count
		{
			get
			{
				return _size;
			}
		}
		
		public int IndexOf(T value)
		{
			return Array.IndexOf(_items, value, 0, _size);
		}
		
		public int IndexOf(Predicate<T> match)
		{
			for (int i = 0; i < _size; ++i)
			if (match(_items[i]))
				return i;
			
			return -1;
		}
		
		public T Find(Predicate<T> match)
		{
			for (int i = 0; i < _size; ++i)
				if (match(_items[i])) return _items[i];
			
			return default(T);
		}
		
		public void Shrink()
		{
			if (_size < _items.Length)
			{
				var array = new T[_size];
				Array.Copy(_items, array, _size);
				_items = array;
			}
		}
		
		/// <summary>
		/// Returns the backing array itself, trimmed to Count, not a copy.
		/// </summary>
		public T[] ToArray()
		{
			Shrink();
			return _items;
		}
		
		public T this[int index] {
			get {
				return (index >= _size || index < 0) ? default(T) : _items[index];
			}
			set {
				// Writing past Count grows capacity to at least index + 1 in one GrowUp call and
				// sets Count to index + 1, leaving default in any gap; negative indexes are
				// ignored.
				if (index >= _size) {
					while (_items.Length <= index) GrowUp(index + 1);
				}
				if (index >= 0) {
					_items[index] = value;
					_size = Math.Max(_size, index + 1);
				}
			}
		}

		public int FixedGrowUp
		{
			get;
			set;
		}

		private void GrowUp()
		{
			GrowUp(_items.Length);
		}

		private void GrowUp(int preferiedSize)
		{
			// Example: FixedGrowUp 16 and capacity 32 give 48; with doubling, a full list of 32
			// grows to 64.
			if (FixedGrowUp > 0) {
				int sz = Math.Max(preferiedSize, _items.Length);
				sz = Math.Max(sz + FixedGrowUp, _reserveNecessery);
				CopyToNewSize(sz, false);
			} else {
				int sz1 = Math.Max(preferiedSize, _items.Length << 1);
				CopyToNewSize(Math.Max(sz1, _reserveNecessery), false);
			}
		}
		
		public void Insert(int index, T item)
		{
			while (_items.Length <= Math.Max(index, _size)) GrowUp(Math.Max(index, _size) + 1);
			// If index is past Count nothing shifts: size 3, Insert(5, x) leaves slots 3 and 4 at
			// default and Count at 6.
			for (int i = _size; i > index; --i)
				_items[i] = _items[i - 1];
			
			_items[index] = item;
			_size = Math.Max(_size, index);
			_size++;
		}
		
		public void Clear()
		{
			for (int i = 0; i < _size; ++i) 
				_items[i] = default(T);
			
			_size = 0;
		}
		
		public bool Contains(T item)
		{
			return IndexOf(item) >= 0;
		}
		
		public void CopyTo(T[] array, int arrayIndex)
		{
			Array.Copy(_items, 0, array, arrayIndex, _size);
		}
		
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
		
		public IEnumerator<T> GetEnumerator()
		{
			for (int i = 0; i < _size; i++) 
				yield return _items[i];
		}
	}
}
