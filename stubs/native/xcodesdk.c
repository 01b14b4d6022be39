/* Stand-in for the iOS app's native functions that XcodeSDK calls (built to lib__Internal.so):
   each one makes its call seen, printed on standard output and kept in a list that
   NativeCallsSeen returns, names separated by spaces. No store page or promotion is shown. */
#include <stdio.h>
#include <string.h>

static char seen[4096];

static void Seen(const char *name) {
	if (strlen(seen) + strlen(name) + 2 < sizeof seen) {
		strcat(seen, name);
		strcat(seen, " ");
	}
	printf("%s\n", name);
	fflush(stdout);
}

const char *NativeCallsSeen(void) { return seen; }

void _ShowMoreApp(void) { Seen("_ShowMoreApp"); }
void _HideMoreApp(void) { Seen("_HideMoreApp"); }
void _JustHide(void) { Seen("_JustHide"); }
void _JustShow(void) { Seen("_JustShow"); }
void _JustStart(void) { Seen("_JustStart"); }
void _UpdatePromo(void) { Seen("_UpdatePromo"); }
void _Rate(void) { Seen("_Rate"); }
