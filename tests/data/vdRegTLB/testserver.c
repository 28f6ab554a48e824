/* A small COM server for the vdRegTLB tests: its entry points report that they were called. */
#include <stdio.h>
int DllRegisterServer(void) { puts("testserver: DllRegisterServer"); fflush(stdout); return 0; }
int DllUnregisterServer(void) { puts("testserver: DllUnregisterServer"); fflush(stdout); return 0; }
