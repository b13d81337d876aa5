/*
 * Returns items in random order without repeats until every copy has been drawn once, then starts
 * a new round. Add appends the given number of copies and moves the cursor to the end. Next does
 * one step of a Fisher–Yates shuffle: it swaps a random item from the undrawn front into the
 * cursor slot and moves the cursor down.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShuffleBag<T> {
	List<T> items;
	
	T currentItem;
	int currentPosition;
	
	public ShuffleBag() {
		items = new List<T>();
	}
	
	public void Add(T item, int amount) {
		for(int i = 0; i < amount; i++) {
			items.Add(item);
		}
		
		currentPosition = items.Count - 1;
	}
	
	public T Next() {
		if(items.Count == 0) {
			// An empty bag returns the default value of T.
			return default(T);
		} else if(currentPosition <= 0) {
			// At position 0 the last undrawn item is items[0], and the cursor resets for the next
			// round. With 3 items there are 3 draws per round.
			currentPosition = items.Count - 1;
			currentItem = items[0];
			return currentItem;
		}
		
		int randomPosition = Random.Range(0, currentPosition + 1);
		currentItem = items[randomPosition];
		items[randomPosition] = items[currentPosition];
		items[currentPosition] = currentItem;
		
		currentPosition--;
		
		return currentItem;		
	}
	
	public bool IsEmpty() {
		if(items.Count == 0) {
			return true;
		}
		
		return false;
	}
	
	public void Clear() {
		items = new List<T>();
		currentPosition = 0;
		currentItem = default(T);
	}
}
