/* Stand-in for Windows' keyboard-hook calls in user32, for running the keyboard locker under Mono.
   It keeps the hook procedures the program installs, in the order they were installed, passes a call
   on down that chain and drops them again; it delivers no keystrokes: the system's keyboard is the
   host's part. Only the calls the program makes are here. */

#define MAX_HOOKS 64

typedef int (*HOOKPROC)(int nCode, int wParam, void *lParam);

static struct { int handle; HOOKPROC proc; } hooks[MAX_HOOKS];
static int count, lastHandle;

/* Keeps lpfn at the top of the chain; returns its handle (a new number each time), or 0 where it cannot keep it. */
int SetWindowsHookExA(int idHook, HOOKPROC lpfn, int hMod, int dwThreadId)
{
	if (lpfn == 0 || count == MAX_HOOKS)
		return 0;
	hooks[count].handle = ++lastHandle;
	hooks[count++].proc = lpfn;
	return lastHandle;
}

/* Drops a handle it holds and returns nonzero; 0 for one it does not hold. */
int UnhookWindowsHookEx(int hHook)
{
	int i;
	for (i = 0; i < count; i++)
	{
		if (hooks[i].handle == hHook)
		{
			for (count--; i < count; i++)
				hooks[i] = hooks[i + 1];
			return 1;
		}
	}
	return 0;
}

/* Passes the call on to the hook installed next before hHook and returns its answer; 0 where there is none. */
int CallNextHookEx(int hHook, int nCode, int wParam, void *lParam)
{
	int i;
	for (i = count - 1; i >= 0; i--)
	{
		if (hooks[i].handle < hHook)
			return hooks[i].proc(nCode, wParam, lParam);
	}
	return 0;
}
