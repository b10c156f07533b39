/*
 * Settings only: ellipsoid size, a one-shot flag and billboard or stretched drawing.
 */
using UnityEngine;

public class EllipsoidParticle : MonoBehaviour
{
	public enum EDrawingMethod
	{
		Billboard,
		Stretched,
	}

	public Vector3 ellipsoid = new Vector3(1, 1, 1);
	public bool oneShot;
	public EDrawingMethod drawingMethod;
}
