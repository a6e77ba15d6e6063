/*
 * Stand-in for the vendor's native helper talneBexPrintUtils.dll, which can't be had here.
 * Its format is its own, built on OpenSSL's libcrypto: cipher text is what
 *     openssl enc -aes-256-cbc -pbkdf2 -a -A -pass pass:dorneVex-stand-in
 * prints (Base64 of "Salted__", an 8-byte salt and the AES-256-CBC text; key and IV from
 * PBKDF2-HMAC-SHA256, 10000 rounds), so settings files and hashes are made with openssl alone.
 *
 * GetDecIniFile(path)        the file holds such text; gives the plain text, NULL when it can't.
 * getDecryptString(ct, bWithDummy, bWithTime, nVersion)
 *                            decrypts ct. nVersion 2 is the only version; any other gives NULL.
 *                            bWithDummy: the plain text starts with filler up to and including
 *                            the first '|', which is dropped. bWithTime: the plain text ends with
 *                            '|' and the Unix time it was made, which is dropped. A part that a
 *                            flag asks for and that is missing gives NULL.
 * getHttpHeader(version, bRenew)
 *                            encrypts "<version>|<Unix time>" (so getDecryptString(header, 0, 1, 2)
 *                            gives the version back); the token is kept and given again until
 *                            bRenew asks for a new one.
 * CheckFileEncHashByDataString(file, encHash)
 *                            encHash decrypts to the file's SHA-256 in hex: 0 when it matches,
 *                            1 when it doesn't, -1 when the file or the hash can't be read.
 * isDownloadUrl(url)         true for an http or https URL.
 * freeMem(p)                 frees what the others returned.
 * The byte[] arguments arrive with no length and no terminating zero: only the characters that
 * can belong to them are read. File paths may use backslashes, as on Windows.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <openssl/evp.h>
#include <openssl/rand.h>

#define PASSPHRASE "dorneVex-stand-in"
#define SALT_MAGIC "Salted__"
#define ROUNDS 10000

static char *s_pHeader = NULL;

static int derive(const unsigned char *pSalt, unsigned char *pKeyIv)
{
    return PKCS5_PBKDF2_HMAC(PASSPHRASE, strlen(PASSPHRASE), pSalt, 8, ROUNDS, EVP_sha256(), 48, pKeyIv);
}

/* Copies the leading run of characters that satisfy isPart, skipping white space. */
static char *copyRun(const char *p, int (*isPart)(int))
{
    size_t nLen = 0, nCap = 64;
    char *pOut = malloc(nCap);
    for (; *p && (isPart((unsigned char)*p) || isspace((unsigned char)*p)); p++)
    {
        if (isspace((unsigned char)*p))
            continue;
        if (nLen + 1 >= nCap)
            pOut = realloc(pOut, nCap *= 2);
        pOut[nLen++] = *p;
    }
    pOut[nLen] = 0;
    return pOut;
}

static int isBase64Char(int c)
{
    return isalnum(c) || c == '+' || c == '/' || c == '=';
}

static int isVersionChar(int c)
{
    return isdigit(c) || c == '.';
}

/* Decrypts Base64 cipher text; gives a zero-terminated buffer or NULL. */
static char *decryptText(const char *pB64)
{
    size_t nB64 = strlen(pB64);
    if (nB64 == 0 || nB64 % 4 != 0)
        return NULL;
    unsigned char *pRaw = malloc(nB64);
    int nRaw = EVP_DecodeBlock(pRaw, (const unsigned char *)pB64, nB64);
    if (nRaw >= 0)
        nRaw -= (pB64[nB64 - 1] == '=') + (pB64[nB64 - 2] == '=');
    char *pPlain = NULL;
    unsigned char keyIv[48];
    if (nRaw > 16 && memcmp(pRaw, SALT_MAGIC, 8) == 0 && derive(pRaw + 8, keyIv))
    {
        EVP_CIPHER_CTX *ctx = EVP_CIPHER_CTX_new();
        int nOut = 0, nFinal = 0;
        pPlain = malloc(nRaw + 1);
        if (!EVP_DecryptInit_ex(ctx, EVP_aes_256_cbc(), NULL, keyIv, keyIv + 32)
            || !EVP_DecryptUpdate(ctx, (unsigned char *)pPlain, &nOut, pRaw + 16, nRaw - 16)
            || !EVP_DecryptFinal_ex(ctx, (unsigned char *)pPlain + nOut, &nFinal))
        {
            free(pPlain);
            pPlain = NULL;
        }
        else
            pPlain[nOut + nFinal] = 0;
        EVP_CIPHER_CTX_free(ctx);
    }
    free(pRaw);
    return pPlain;
}

/* Encrypts plain text into the same Base64 form that openssl enc -a -A writes. */
static char *encryptText(const char *pPlain)
{
    int nPlain = strlen(pPlain), nOut = 0, nFinal = 0;
    unsigned char *pRaw = malloc(16 + nPlain + 16);
    unsigned char keyIv[48];
    memcpy(pRaw, SALT_MAGIC, 8);
    if (RAND_bytes(pRaw + 8, 8) != 1 || !derive(pRaw + 8, keyIv))
    {
        free(pRaw);
        return NULL;
    }
    EVP_CIPHER_CTX *ctx = EVP_CIPHER_CTX_new();
    EVP_EncryptInit_ex(ctx, EVP_aes_256_cbc(), NULL, keyIv, keyIv + 32);
    EVP_EncryptUpdate(ctx, pRaw + 16, &nOut, (const unsigned char *)pPlain, nPlain);
    EVP_EncryptFinal_ex(ctx, pRaw + 16 + nOut, &nFinal);
    EVP_CIPHER_CTX_free(ctx);
    int nRaw = 16 + nOut + nFinal;
    char *pB64 = malloc(4 * ((nRaw + 2) / 3) + 1);
    EVP_EncodeBlock((unsigned char *)pB64, pRaw, nRaw);
    free(pRaw);
    return pB64;
}

/* Opens a file whose path may use Windows' backslashes. */
static FILE *openFile(const char *pPath)
{
    char *pUnix = strdup(pPath);
    for (char *p = pUnix; *p; p++)
        if (*p == '\\')
            *p = '/';
    FILE *fp = fopen(pUnix, "rb");
    free(pUnix);
    return fp;
}

static char *readFile(const char *pPath)
{
    FILE *fp = openFile(pPath);
    if (!fp)
        return NULL;
    size_t nLen = 0, nCap = 4096, nRead;
    char *pData = malloc(nCap);
    while ((nRead = fread(pData + nLen, 1, nCap - nLen - 1, fp)) > 0)
    {
        nLen += nRead;
        if (nLen + 1 >= nCap)
            pData = realloc(pData, nCap *= 2);
    }
    fclose(fp);
    pData[nLen] = 0;
    return pData;
}

int isDownloadUrl(const char *strUrl)
{
    return strUrl != NULL && (strncasecmp(strUrl, "http://", 7) == 0 || strncasecmp(strUrl, "https://", 8) == 0);
}

char *getDecryptString(const char *ct, int bWithDummy, int bWithTime, int nVersion)
{
    if (ct == NULL || nVersion != 2)
        return NULL;
    char *pB64 = copyRun(ct, isBase64Char);
    char *pPlain = decryptText(pB64);
    free(pB64);
    if (pPlain == NULL)
        return NULL;
    char *pStart = pPlain;
    if (bWithDummy)
    {
        char *pBar = strchr(pStart, '|');
        if (pBar == NULL)
        {
            free(pPlain);
            return NULL;
        }
        pStart = pBar + 1;
    }
    if (bWithTime)
    {
        char *pBar = strrchr(pStart, '|');
        if (pBar == NULL || pBar[1] == 0 || strspn(pBar + 1, "0123456789") != strlen(pBar + 1))
        {
            free(pPlain);
            return NULL;
        }
        *pBar = 0;
    }
    char *pOut = strdup(pStart);
    free(pPlain);
    return pOut;
}

char *getHttpHeader(const char *szVersion, int bRenew)
{
    if (s_pHeader == NULL || bRenew)
    {
        char *pVersion = copyRun(szVersion ? szVersion : "", isVersionChar);
        char *pPlain = malloc(strlen(pVersion) + 32);
        sprintf(pPlain, "%s|%ld", pVersion, (long)time(NULL));
        char *pNew = encryptText(pPlain);
        free(pPlain);
        free(pVersion);
        if (pNew == NULL)
            return NULL;
        free(s_pHeader);
        s_pHeader = pNew;
    }
    return strdup(s_pHeader);
}

int CheckFileEncHashByDataString(const char *strFile, const char *strEncHashString)
{
    char *pB64 = copyRun(strEncHashString ? strEncHashString : "", isBase64Char);
    char *pExpected = decryptText(pB64);
    free(pB64);
    FILE *fp = pExpected && strFile ? openFile(strFile) : NULL;
    if (fp == NULL)
    {
        free(pExpected);
        return -1;
    }
    EVP_MD_CTX *ctx = EVP_MD_CTX_new();
    unsigned char buf[8192], digest[32];
    unsigned int nDigest = 0;
    size_t nRead;
    EVP_DigestInit_ex(ctx, EVP_sha256(), NULL);
    while ((nRead = fread(buf, 1, sizeof(buf), fp)) > 0)
        EVP_DigestUpdate(ctx, buf, nRead);
    EVP_DigestFinal_ex(ctx, digest, &nDigest);
    EVP_MD_CTX_free(ctx);
    fclose(fp);
    char sHex[65];
    for (int i = 0; i < 32; i++)
        sprintf(sHex + 2 * i, "%02x", digest[i]);
    /* The expected hash may carry a line end from the command that made it. */
    pExpected[strcspn(pExpected, "\r\n \t")] = 0;
    int nResult = strcasecmp(sHex, pExpected) == 0 ? 0 : 1;
    free(pExpected);
    return nResult;
}

char *GetDecIniFile(const char *strFile)
{
    char *pData = strFile ? readFile(strFile) : NULL;
    if (pData == NULL)
        return NULL;
    char *pB64 = copyRun(pData, isBase64Char);
    free(pData);
    char *pPlain = decryptText(pB64);
    free(pB64);
    return pPlain;
}

void freeMem(void *p)
{
    free(p);
}
