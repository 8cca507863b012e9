using System.Collections.Generic;
using System.Reflection.Emit;

using UnityEngine;

public class UEHomeCell {
	/**
	 * Height of the furniture stack on this cell
	 */
	public float height;
	/**
	 * Bitmask of possible properties acceptable for new items
	 */
	public uint mask;
	/**
	 * Ids of the foundation and bed, which are special
	 */
	public int[] specialFurnitureIDs = new int[2];
	/// <summary>
	/// Unordered; duplicates are not prevented.
	/// </summary>
	public List<int> otherIds = new List<int>();

	public UEHomeCell() {
	}
	/**
	 * Check that the furniture is present in this cell,
	 * doing a linear search among all the items
	 */
	public bool IsFurnitureIdIn(int furnitureId) {
		for (int i = 0; i < otherIds.Count; i++) {
			if (otherIds[i] == furnitureId) {
				return true;
			}
		}
		// Checked after otherIds, so a zero id matches here even when the cell holds no foundation
		// or bed, since unset slots keep the array's default of 0.
		for (int i = 0; i < specialFurnitureIDs.Length; i++) {
			if (specialFurnitureIDs[i] == furnitureId) {
				return true;
			}
		}
		return false;
	}
}
