/*
 * Location for the sequence viewer, adding nothing to its generic base.
 */
using UnityEngine;
public class VSequenceViewer : LocationDefault<VSequenceViewer> {
	public VSequenceViewer (){}
}
