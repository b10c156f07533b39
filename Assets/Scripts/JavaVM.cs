/*
 * Binds the JNI invocation function names to static extern methods through P/Invoke into a native
 * library named jni; each returns an int status and only GetEnv takes an argument, the version.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class JavaVM
{
		// http://docs.oracle.com/javase/1.5.0/docs/guide/jni/spec/invocation.html#wp17096
		 [DllImport("jni", EntryPoint = "DestroyJavaVM")]
    		public static extern int DestroyJavaVM ();
			
     		 [DllImport("jni", EntryPoint = "AttachCurrentThread")]
    		public static extern int AttachCurrentThread ();
			
     		 [DllImport("jni", EntryPoint = "DetachCurrentThread")]
    		public static extern int DetachCurrentThread ();
			
     		 [DllImport("jni", EntryPoint = "GetEnv")]
    		public static extern int GetEnv (int version);
			
     		 [DllImport("jni", EntryPoint = "AttachCurrentThreadAsDaemon")]
    		public static extern int AttachCurrentThreadAsDaemon ();		
}
