/*
 * A plain value holding an add flag and integers named from, to and prev.
 */
using UnityEngine;
struct FlowAction {
	public bool add;
	public int from;
	public int to;
	public int prev;
	public FlowAction (bool add, int from, int to, int prev) {
		this.add = add;
		this.from = from;
		this.to = to;
		this.prev = prev;
	}
}
