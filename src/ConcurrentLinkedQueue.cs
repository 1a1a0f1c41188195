/*
 * A lock-free FIFO queue in the Michael–Scott style. A dummy node sits at the head; Enqueue links
 * new nodes after the tail with Interlocked.CompareExchange, and TryDequeue advances the head,
 * each retrying when another thread changed a pointer in the meantime. The node after the dummy
 * holds the front item, and a dequeued node becomes the new dummy.
 */
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class ConcurrentLinkedQueue<T>
{
    private class Node
    {
        internal T Item;
        internal Node Next;
        public Node(T item, Node next)
        {
            Item = item;
            Next = next;
        }
    }

    private Node _head;
    private Node _tail;
    public ConcurrentLinkedQueue()
    {
        // This is the dummy node; the queue is empty exactly when its Next is null.
        _head = new Node(default(T), null);
        _tail = _head;
    }
    public bool IsEmpty
    {
        get
        {
            return _head.Next == null;
        }
    }
    public void Enqueue(T item)
    {
        Node newNode = new Node(item, null);
        while (true)
        {
            Node t = _tail;
            Node n = t.Next;
            // Re-checks that tail did not move between the two reads before acting on them.
            if (t == _tail)
            {
                if (n == null)
                {

                    // Links the node only if tail's Next is still null; otherwise another thread
                    // won and the loop retries.
                    if (Interlocked.CompareExchange<Node>(ref t.Next, newNode, n) != n)
                    {
                        continue;
                    }
                    // Swinging tail may fail when another thread has already advanced it, and that
                    // is harmless.
                    Interlocked.CompareExchange<Node>(ref _tail, newNode, t);
                    break;
                }
                else
                {
                    // Tail lags behind a linked node, so this helps advance it and then retries.
                    Interlocked.CompareExchange<Node>(ref _tail, n, t);
                }
            }
        }
    }

    public bool TryDequeue(out T result)
    {
        result = default(T);

        while (true)
        {
            Node h = _head;
            Node t = _tail;
            Node n = h.Next;

            if (h == _head)
            {
                if (n == null)
                {
                    result = default(T);
                    return false;
                }
                // Head equals tail while a node follows it, meaning tail lags, so tail is advanced
                // before dequeuing.
                if (h == t)
                {
                    Interlocked.CompareExchange<Node>(ref _tail, n, t);
                }
                else
                {
                    // The item is read before the CAS, since once head moves another dequeuer may
                    // take this node.
                    result = n.Item;
                    if (Interlocked.CompareExchange<Node>(ref _head, n, h) == h)
                    {
                        break;
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// C# 读取文本文件
    /// </summary>
    /// <param name="fileName">The file name.</param>
    /// <returns>IEnumerable<string>.</returns>
    private IEnumerable<string> ReadLines(string fileName)
    {
        // Lines are yielded lazily, and the reader is disposed when enumeration ends or is
        // abandoned.
        using (TextReader reader = File.OpenText(fileName))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                yield return line;
            }
        }
    }


    private void GetFileText(string fileName)
    {
        foreach (string line in ReadLines(fileName))
        {
            Debug.LogError(line);
        }
    }


    private void Test()
    {
    }
}
