/*
 * Grows a set of grid points from start toward end, one step every interval seconds. After each
 * step it moves the test transform to the point nearest end and prints how many points there are.
 * FindPath alternates AddNodes, which extends the set, and FindClosest, which picks the member
 * nearest end, until that member equals end.position.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class Pathfinding : MonoBehaviour {
	
	public Transform start;
	public Transform end;
	public float interval;
	public Transform test;
	private Vector3[] openNodes;
	private Vector3[] closedNodes;
	private Vector3 closestNode;
	
	public void Start() {
		this.StartCoroutine(this.FindPath());
	}
	
	public void Update() {
	}
	
	public IEnumerator FindPath() {
		this.closestNode = this.start.position;
		this.openNodes = new Vector3[] {
			this.start.position
		};
		this.closedNodes = null;
		while (this.closestNode != this.end.position) {
			Vector3 previous = this.closestNode;
			this.AddNodes();
			this.FindClosest();
			if (this.closestNode == previous) yield break; // no node comes closer: the end lies off the unit grid
			this.test.position = this.closestNode;
			MonoBehaviour.print(RuntimeServices.op_Addition(this.openNodes.Length, string.Empty));
			yield return new WaitForSeconds(this.interval);
		}
	}
	
	public void FindClosest() {
		Vector3 closest = this.start.position;
		// Starts from start.position and replaces it only with a strictly nearer point, so on a
		// tie the earlier point is kept.
		for (int i = 0; i < this.openNodes.Length; i += 1) {
			if (Vector3.Distance(this.openNodes[i], this.end.position) < Vector3.Distance(closest, this.end.position)) {
				closest = this.openNodes[i];
			}
		}
		this.closestNode = closest;
	}
	
	public void AddNodes() {
		UnityScript.Lang.Array nodes = new UnityScript.Lang.Array(this.openNodes);
		// Each pass adds at most one point per existing point: its free neighbour one unit away
		// that is nearest end. Points added earlier in the same pass count as taken.
		for (int i = 0; i < this.openNodes.Length; i += 1) {
			Vector3[] neighbours = new Vector3[] {
				this.openNodes[i] + Vector3.forward, 
				this.openNodes[i] - Vector3.forward, 
				this.openNodes[i] + Vector3.right, 
				this.openNodes[i] - Vector3.right
			};
			UnityScript.Lang.Array remaining = new UnityScript.Lang.Array(new int[] {
				0, 
				1, 
				2, 
				3
			});
			int j;
			for (j = 0; j < nodes.length; j += 1) {
				for (int k = remaining.length - 1; k >= 0; k--) {
					if (neighbours[RuntimeServices.UnboxInt32(remaining[k])] == (Vector3)nodes[j]) {
						remaining.RemoveAt(k);
						// Setting k to -1 ends the inner scan after the first match.
						k = -1;
					}
				}
			}
			UnityScript.Lang.Array free = new UnityScript.Lang.Array();
			for (j = 0; j < remaining.length; j += 1) {
				free.Add(neighbours[RuntimeServices.UnboxInt32(remaining[j])]);
			}
			neighbours = (Vector3[])free.ToBuiltin(typeof(Vector3));
			Vector3 best = default(Vector3);
			for (j = 0; j < neighbours.Length; j += 1) {
				if (j == 0||Vector3.Distance(neighbours[j], this.end.position) < Vector3.Distance(best, this.end.position)) {
					best = neighbours[j];
				}
			}
			if (neighbours.Length > 0) nodes.Add(best);
		}
		this.openNodes = (Vector3[])nodes.ToBuiltin(typeof(Vector3));
	}
}
