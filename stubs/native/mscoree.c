/*
 * Stands in for the .NET runtime library mscoree.dll export StrongNameSignatureVerificationEx.
 * This machine has no strong-name verifier, so no file is reported as verified: it returns false
 * and sets *pfWasVerified to false.
 */
#include <stdint.h>

int StrongNameSignatureVerificationEx(const uint16_t *wszFilePath, int fForceVerification, int *pfWasVerified)
{
	(void)wszFilePath;
	(void)fForceVerification;
	if (pfWasVerified) *pfWasVerified = 0;
	return 0;
}
