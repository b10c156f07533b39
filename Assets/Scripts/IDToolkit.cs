using UnityEngine;

public class IDToolkit
{
	/// <summary>
	/// Attaches the calling thread to the Java VM, which every call into the toolkit needs.
	/// </summary>
	public void init()
	{
		int nStatus = JavaVM.AttachCurrentThread();
		if (nStatus != 0)
			Debug.LogError("IDToolkit -> AttachCurrentThread failed: " + nStatus);
	}
}
