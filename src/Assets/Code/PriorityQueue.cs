/*
 * A singly linked list kept in ascending cost order serves as a priority queue of grid
 * coordinates, with each coordinate's cost held in a dictionary. poll takes from the head, Add
 * inserts in cost order, and Change repositions a coordinate that is already queued.
 */
using System;
using System.Collections.Generic;

public class Node<T>
{
	public Node<T> next;

	public T value;

	public Node(T value)
	{
		this.value = value;
	}
}

public class PriorityQueue
{
	private Node<Tuple<int, int>> firstNode;

	public Dictionary<Tuple<int, int>, float> costs = new Dictionary<Tuple<int, int>, float>();

	public PriorityQueue(int x, int y)
	{
		Tuple<int, int> start = new Tuple<int, int>(x, y);
		this.costs.Add(start, 0f);
		this.firstNode = new Node<Tuple<int, int>>(start);
	}

	/// <summary>
	/// Requires a non-empty queue; the polled coordinate keeps its entry in costs.
	/// </summary>
	public Tuple<int, int> poll()
	{
		Tuple<int, int> head = this.firstNode.value;
		this.firstNode = this.firstNode.next;
		return head;
	}

	public bool isEmpty()
	{
		return this.firstNode == null;
	}

	/// <summary>
	/// The coordinate must not already be in costs, because Dictionary.Add rejects duplicate keys;
	/// a node with an equal cost goes after the existing ones.
	/// </summary>
	public void Add(Tuple<int, int> coords, float cost)
	{
		Node<Tuple<int, int>> node = new Node<Tuple<int, int>>(coords);
		this.costs.Add(coords, cost);
		if (this.firstNode == null)
		{
			this.firstNode = node;
		}
		else if (this.costs[this.firstNode.value] > cost)
		{
			node.next = this.firstNode;
			this.firstNode = node;
		}
		else
		{
			Node<Tuple<int, int>> current = this.firstNode;
			while (true)
			{
				if (current.next == null)
				{
					current.next = node;
					break;
				}
				if (this.costs[current.next.value] > cost)
				{
					node.next = current.next;
					current.next = node;
					break;
				}
				current = current.next;
			}
		}
	}

	/// <summary>
	/// Inserts a fresh node before the first node that costs more or holds coords, then walks on
	/// from it to unlink the old node, so coords must already be queued.
	/// </summary>
	public void Change(Tuple<int, int> coords, float cost)
	{
		this.costs[coords] = cost;
		Node<Tuple<int, int>> node = new Node<Tuple<int, int>>(coords);
		if (this.costs[this.firstNode.value] > cost || this.firstNode.value.Equals(coords))
		{
			node.next = this.firstNode;
			this.firstNode = node;
		}
		else
		{
			Node<Tuple<int, int>> current = this.firstNode;
			while (true)
			{
				if (this.costs[current.next.value] > cost || current.next.value.Equals(coords))
				{
					node.next = current.next;
					current.next = node;
					break;
				}
				current = current.next;
			}
		}
		while (true)
		{
			if (node.next.value.Equals(coords))
			{
				node.next = node.next.next;
				break;
			}
			node = node.next;
		}
	}
}
