/*
 * A Java-style list backed by a List<object>, casting elements to T as they are read. IVector.List
 * exposes the same list object, so code holding the interface sees every change.
 */
using System;
using System.Collections.Generic;

namespace java.util
{
	// java.util.Vector：要素は List<object> に持つ
	public class Vector<T> : IVector
	{
		private readonly List<object> list_ = new List<object>();

		List<object> IVector.List
		{
			get { return list_; }
		}

		public int Size()
		{
			return list_.Count;
		}

		// 範囲外は ArgumentOutOfRangeException
		public T ElementAt(int index)
		{
			// An element that is not a T throws InvalidCastException here.
			return (T)list_[index];
		}

		// 空なら InvalidOperationException（Java の NoSuchElementException）
		public T FirstElement()
		{
			if (list_.Count == 0) {
				throw new InvalidOperationException("Vector is empty");
			}
			return (T)list_[0];
		}

		public T LastElement()
		{
			if (list_.Count == 0) {
				throw new InvalidOperationException("Vector is empty");
			}
			return (T)list_[list_.Count - 1];
		}

		public void AddElement(T obj)
		{
			list_.Add(obj);
		}

		public void InsertElementAt(T obj, int index)
		{
			// index may equal Size() to append at the end; any larger index throws
			// ArgumentOutOfRangeException.
			list_.Insert(index, obj);
		}

		// 最初に Equals で一致した要素を取り除く
		public bool RemoveElement(T obj)
		{
			// Returns false and changes nothing when no element matches.
			return list_.Remove(obj);
		}

		public void RemoveElementAt(int index)
		{
			list_.RemoveAt(index);
		}

		public void RemoveAllElements()
		{
			list_.Clear();
		}
	}
}
