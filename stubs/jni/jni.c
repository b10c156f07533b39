/* Stand-in for the Java VM's invocation interface (libjni.so) that JavaVM.cs imports: a plain VM
   that keeps which threads are attached, with JNI's status codes. Not a Java VM. */
#define JNI_OK 0
#define JNI_ERR (-1)
#define JNI_EDETACHED (-2)
#define JNI_EVERSION (-3)
#define JNI_EEXIST (-5)

static int destroyed;
static __thread int attached;

/* The host's part: Android creates the VM before the game runs; it exists when the library loads. */
int JNI_CreateJavaVM(void)
{
	if (!destroyed)
		return JNI_EEXIST;
	destroyed = 0;
	return JNI_OK;
}

int DestroyJavaVM(void)
{
	if (destroyed)
		return JNI_ERR;
	destroyed = 1;
	attached = 0;
	return JNI_OK;
}

int AttachCurrentThread(void)
{
	if (destroyed)
		return JNI_ERR;
	attached = 1;
	return JNI_OK;
}

int AttachCurrentThreadAsDaemon(void)
{
	return AttachCurrentThread();
}

int DetachCurrentThread(void)
{
	if (destroyed)
		return JNI_ERR;
	attached = 0;
	return JNI_OK;
}

int GetEnv(int version)
{
	if (destroyed)
		return JNI_ERR;
	switch (version)
	{
	case 0x00010001: case 0x00010002: case 0x00010004: case 0x00010006: case 0x00010008:
		return attached ? JNI_OK : JNI_EDETACHED;
	}
	return JNI_EVERSION;
}
