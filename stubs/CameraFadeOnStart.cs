// Stand-in for the CameraFadeOnStart screen fade of a third-party Unity asset: the fade is drawing, which is not rebuilt, so it counts the fades asked for.
using UnityEngine;

public class CameraFadeOnStart : MonoBehaviour
{
	public int fades;

	public void Fade ()
	{
		fades++;
	}
}
