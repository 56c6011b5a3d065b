/*
 * Generic growable array. Items live in the public buffer, and only the first size slots count as
 * entries. Add grows the buffer by doubling, and Remove and RemoveAt close gaps by shifting later
 * entries left. Clear only resets size, while Release and Trim can set buffer to null, which the
 * next Add reallocates.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Simple growable list that exposes its backing buffer.
/// </summary>

public class QuickList<T>
{
    public T[] buffer;

    /// <summary>
    /// Number of entries currently stored in the buffer.
    /// </summary>

    public int size = 0;

    /// <summary>
    /// Default constructor.
    /// </summary>

    public QuickList() { buffer = new T[8]; }
    public QuickList(int size) { buffer = new T[size]; }

    /// <summary>
    /// Convenience function. Adds a new entry to the list, expanding it if necessary.
    /// </summary>

    public void Add(T item)
    {
        // Growth happens only when the buffer is null or exactly full, so size never exceeds
        // buffer.Length.
        if (buffer == null || size == buffer.Length) AllocateMore();
        buffer[size++] = item;
    }

    /// <summary>
    /// Double the buffer, allocating at least 32 entries.
    /// </summary>

    void AllocateMore()
    {
        // The new length is double the old, with a floor of 32. The default 8 becomes 32 on the
        // ninth Add, then 64 and 128; a length 0 buffer from QuickList(0) also becomes 32.
        T[] newList = (buffer != null) ? new T[Mathf.Max(buffer.Length << 1, 32)] : new T[32];
        if (buffer != null && size > 0)
            buffer.CopyTo(newList, 0);
        buffer = newList;
    }

    /// <summary>
    /// Clear the array.
    /// </summary>

    public void Clear() { size = 0; }

    /// <summary>
    /// Clear the array and release the used memory.
    /// </summary>

    public void Release()
    {
        size = 0;
        buffer = null;
    }

    /// <summary>
    /// Remove an existing entry.
    /// </summary>

    public void Remove(T item)
    {
        if (buffer != null)
        {
            EqualityComparer<T> comp = EqualityComparer<T>.Default;

            for (int i = 0; i < size; ++i)
            {
                if (comp.Equals(buffer[i], item))
                {
                    // Only the first match under EqualityComparer<T>.Default is removed, and later
                    // entries move down one slot, keeping their order.
                    --size;
                    buffer[i] = default(T);
                    for (int b = i; b < size; ++b)
                        buffer[b] = buffer[b + 1];
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Remove an existing entry.
    /// </summary>

    public void RemoveAt(int index)
    {
        // An index at or beyond size leaves the list unchanged.
        if (buffer != null && index < size)
        {
            --size;
            buffer[index] = default(T);
            for (int b = index; b < size; ++b)
                buffer[b] = buffer[b + 1];
        }
    }

    /// <summary>
    /// Convenience function that trims the buffer and returns it.
    /// </summary>

    public T[] ToArray() { Trim(); return buffer; }

    /// <summary>
    /// Trim the unnecessary memory, resizing the buffer to be of 'Size' length.
    /// Call this function only when you are sure that the buffer won't need to resize anytime soon.
    /// </summary>

    void Trim()
    {
        // With entries, the buffer is cut to exactly size slots, so ToArray hands back the buffer
        // itself, not a copy. With none, buffer becomes null and ToArray returns null.
        if (size > 0)
        {
            if (size < buffer.Length)
            {
                T[] newList = new T[size];
                for (int i = 0; i < size; ++i) newList[i] = buffer[i];
                buffer = newList;
            }
        }
        else buffer = null;
    }

    /// <summary>
    /// Array-style access to buffer work
    /// </summary>
    public T this[int i]
    {
        // This reads the raw buffer, so the bound is buffer.Length rather than Count; slots past
        // Count hold old or default values.
        get { return buffer[i]; }
        set { buffer[i] = value; }
    }

    /// <summary>
    /// Returns the number of entries in the list.
    /// </summary>
    public int Count
    {
        get { return size; }
    }
}
