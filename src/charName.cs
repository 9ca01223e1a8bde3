/*
 * Value type grouping three public string fields; assignment copies the whole struct.
 */
using UnityEngine;

public struct charName {
	public string id1;
	public string id2;
	public string id3;
}
