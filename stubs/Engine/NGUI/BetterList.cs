// Stand-in for NGUI's BetterList: a list with a public size.
using System.Collections.Generic;

/// <summary>
/// Unlike NGUI's, there is no public buffer array and the indexer cannot set.
/// </summary>
public class BetterList<T>
{
    List<T> mList = new List<T>();

    public int size
    {
        get { return mList.Count; }
    }

    public T this[int i]
    {
        get { return mList[i]; }
    }

    public void Add(T item)
    {
        mList.Add(item);
    }

    public void Insert(int index, T item)
    {
        mList.Insert(index, item);
    }

    public bool Remove(T item)
    {
        return mList.Remove(item);
    }

    public void RemoveAt(int index)
    {
        mList.RemoveAt(index);
    }

    public int IndexOf(T item)
    {
        return mList.IndexOf(item);
    }

    public void Clear()
    {
        mList.Clear();
    }
}
