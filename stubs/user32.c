/* Stand-in for Windows' keyboard-hook calls in user32, for running the keyboard locker under Mono.
   It keeps the hook procedures the program installs and drops them again; it delivers no keystrokes:
   the system's keyboard is the host's part. Only the calls the program makes are here. */

#define MAX_HOOKS 64

typedef int (*HOOKPROC)(int nCode, int wParam, void *lParam);

static HOOKPROC hooks[MAX_HOOKS];

/* Keeps lpfn in the table; returns its handle (slot + 1), or 0 where it cannot keep it. */
int SetWindowsHookExA(int idHook, HOOKPROC lpfn, int hMod, int dwThreadId)
{
	int i;
	if (lpfn == 0)
		return 0;
	for (i = 0; i < MAX_HOOKS; i++)
	{
		if (hooks[i] == 0)
		{
			hooks[i] = lpfn;
			return i + 1;
		}
	}
	return 0;
}

/* Drops a handle it holds and returns nonzero; 0 for one it does not hold. */
int UnhookWindowsHookEx(int hHook)
{
	if (hHook < 1 || hHook > MAX_HOOKS || hooks[hHook - 1] == 0)
		return 0;
	hooks[hHook - 1] = 0;
	return 1;
}
