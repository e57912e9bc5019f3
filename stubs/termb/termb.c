/* Plain stand-in for the ID card reader library termb.dll (outside device driver), not the real
 * thing. The card on the reader is a UTF-8 text file named by VALROZO_IDCARD with 7 lines:
 * name, sex, nation, birth date yyyyMMdd, address, ID number, path of a photo image file.
 * Build: gcc -shared -fPIC -O2 -o libtermb.so termb.c */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define NF 7
static char f[NF][512];

/* Reads the card file into f; returns 1 when the card is there. */
static int load(void)
{
    const char *p = getenv("VALROZO_IDCARD");
    FILE *fp = p && *p ? fopen(p, "rb") : NULL;
    int i;
    if (!fp) return 0;
    memset(f, 0, sizeof f);
    for (i = 0; i < NF && fgets(f[i], sizeof f[i], fp); i++)
        f[i][strcspn(f[i], "\r\n")] = 0;
    fclose(fp);
    if (!strncmp(f[0], "\xEF\xBB\xBF", 3)) memmove(f[0], f[0] + 3, strlen(f[0]) - 2);
    return 1;
}

/* Copies field i into data, at most cbData-1 bytes, never splitting a UTF-8 sequence. */
static int get(int i, char *data, int cbData)
{
    size_t n;
    if (!data || cbData <= 0 || !load()) return 0;
    n = strlen(f[i]);
    if (n > (size_t)cbData - 1) {
        n = (size_t)cbData - 1;
        while (n > 0 && ((unsigned char)f[i][n] & 0xC0) == 0x80) n--;
    }
    memcpy(data, f[i], n);
    data[n] = 0;
    return 1;
}

int InitCommExt(void) { return load() ? 1001 : 0; }
int Authenticate(void) { return load() ? 1 : -1; }
int Read_Content(int index) { (void)index; return load() ? 1 : 0; }
int getName(char *d, int n) { return get(0, d, n); }
int getSex(char *d, int n) { return get(1, d, n); }
int getNation(char *d, int n) { return get(2, d, n); }
int getBirthdate(char *d, int n) { return get(3, d, n); }
int getAddress(char *d, int n) { return get(4, d, n); }
int getIDNum(char *d, int n) { return get(5, d, n); }

/* Copies the card's photo file to zp.bmp in the working folder. */
int GetBmpPhotoExt(void)
{
    char buf[8192];
    size_t r;
    FILE *in, *out;
    if (!load() || !(in = fopen(f[6], "rb"))) return 0;
    if (!(out = fopen("zp.bmp", "wb"))) { fclose(in); return 0; }
    while ((r = fread(buf, 1, sizeof buf, in)) > 0) fwrite(buf, 1, r, out);
    fclose(in);
    return fclose(out) == 0 ? 1 : 0;
}
