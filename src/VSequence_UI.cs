/*
 * Sequence UI location that adds nothing beyond its generic base.
 */
using UnityEngine;
public class VSequence_UI : LocationDefault<VSequence_UI> {
	public VSequence_UI (){}
}
