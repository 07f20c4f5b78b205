/*
 * STAND-IN for the smart-card reader library DVCCSABase002.DLL (a device, not rebuilt).
 * DVCCSAbase_ReadCertificates hands out the certificate of the "card": the bytes of the file
 * named by the environment variable DVCCSA_ZERTIFIKAT (a DER certificate). Without the variable,
 * or when the file cannot be read or does not fit the caller's buffer, there is no card and the
 * call returns an error code (1 no card, 2 buffer too small); 0 means success.
 */
#include <stdio.h>
#include <stdlib.h>

int DVCCSAbase_ReadCertificates(unsigned char certificateHierarchy, unsigned char certificateType,
                                unsigned char certificateStructVersion, int certificateConvert,
                                const unsigned char *certificateIn, unsigned int certificateInLength,
                                unsigned char *certificateOut, unsigned int *certificateOutLength)
{
    const char *path = getenv("DVCCSA_ZERTIFIKAT");
    FILE *f;
    size_t n;
    unsigned char buffer[4096];

    if (path == NULL || *path == '\0' || (f = fopen(path, "rb")) == NULL)
        return 1;
    n = fread(buffer, 1, sizeof buffer, f);
    if (!feof(f) || ferror(f)) {
        fclose(f);
        return 2;
    }
    fclose(f);
    if (n > *certificateOutLength)
        return 2;
    for (size_t i = 0; i < n; i++)
        certificateOut[i] = buffer[i];
    *certificateOutLength = (unsigned int)n;
    return 0;
}
