/* Stand-in for the Windows CryptoAPI functions of advapi32.dll that Common.Crypto calls, as
 * libadvapi32.so for Mono. The work is done by OpenSSL's libcrypto: MD5 hashes, and RC2 keys
 * derived as the Base provider does it (40-bit key, zero salt), used in CBC mode with a zero IV
 * and PKCS#5 padding. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <openssl/evp.h>
#include <openssl/rc2.h>

typedef int BOOL;

BOOL CryptAcquireContext(void **phProv, const char *container, const char *provider, uint32_t type, uint32_t flags)
{
	*phProv = malloc(1);
	return *phProv != NULL;
}

BOOL CryptReleaseContext(void *hProv, uint32_t flags)
{
	free(hProv);
	return 1;
}

BOOL CryptCreateHash(void *hProv, uint32_t algid, void *hKey, uint32_t flags, void **phHash)
{
	EVP_MD_CTX *ctx = EVP_MD_CTX_new();
	if (ctx == NULL || !EVP_DigestInit_ex(ctx, EVP_md5(), NULL))
		return 0;
	*phHash = ctx;
	return 1;
}

BOOL CryptHashData(void *hHash, const unsigned char *data, uint32_t len, uint32_t flags)
{
	return EVP_DigestUpdate((EVP_MD_CTX *)hHash, data, len);
}

BOOL CryptDestroyHash(void *hHash)
{
	EVP_MD_CTX_free((EVP_MD_CTX *)hHash);
	return 1;
}

BOOL CryptDeriveKey(void *hProv, uint32_t algid, void *hHash, uint32_t flags, void **phKey)
{
	unsigned char digest[EVP_MAX_MD_SIZE], key[16] = {0};
	unsigned int size;
	RC2_KEY *rc2 = malloc(sizeof(RC2_KEY));
	if (rc2 == NULL || !EVP_DigestFinal_ex((EVP_MD_CTX *)hHash, digest, &size)) {
		free(rc2);
		return 0;
	}
	memcpy(key, digest, 5);
	RC2_set_key(rc2, sizeof key, key, 40);
	*phKey = rc2;
	return 1;
}

BOOL CryptDestroyKey(void *hKey)
{
	free(hKey);
	return 1;
}

BOOL CryptEncrypt(void *hKey, void *hHash, BOOL final, uint32_t flags, unsigned char *data, uint32_t *len, uint32_t bufLen)
{
	unsigned char iv[8] = {0};
	uint32_t padded = (*len / 8 + 1) * 8, i;
	if (data == NULL || bufLen < padded) {
		*len = padded;
		return data == NULL;
	}
	for (i = *len; i < padded; i++)
		data[i] = (unsigned char)(padded - *len);
	RC2_cbc_encrypt(data, data, padded, (RC2_KEY *)hKey, iv, RC2_ENCRYPT);
	*len = padded;
	return 1;
}

BOOL CryptDecrypt(void *hKey, void *hHash, BOOL final, uint32_t flags, unsigned char *data, uint32_t *len)
{
	unsigned char iv[8] = {0}, pad;
	uint32_t i;
	if (*len == 0 || *len % 8 != 0)
		return 0;
	RC2_cbc_encrypt(data, data, *len, (RC2_KEY *)hKey, iv, RC2_DECRYPT);
	pad = data[*len - 1];
	if (pad < 1 || pad > 8)
		return 0;
	for (i = *len - pad; i < *len; i++)
		if (data[i] != pad)
			return 0;
	*len -= pad;
	return 1;
}
