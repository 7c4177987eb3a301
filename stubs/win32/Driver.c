/* Plain stand-in for the dongle driver Driver.dll (a device): every call answers as when no dongle is plugged in. */
#include <stdint.h>

#define DOG_NOT_FOUND 1u

void Check_Dog(uint16_t cascade, uint32_t password, uint32_t *lpRet) { *lpRet = DOG_NOT_FOUND; }
void Read_Dog(uint16_t cascade, uint32_t password, uint16_t addr, uint16_t bytes, void *pdata, uint32_t *lpRet) { *lpRet = DOG_NOT_FOUND; }
void Write_Dog(uint16_t cascade, uint32_t password, uint16_t addr, uint16_t bytes, void *pdata, uint32_t *lpRet) { *lpRet = DOG_NOT_FOUND; }
void Convert_Dog(uint16_t cascade, uint32_t password, uint16_t bytes, void *pdata, void *pResult, uint32_t *lpRet) { *lpRet = DOG_NOT_FOUND; }
void DisableShare_Dog(uint16_t cascade, uint32_t password, uint32_t *lpRet) { *lpRet = DOG_NOT_FOUND; }
void SetPassword_Dog(uint16_t cascade, uint32_t password, uint32_t newPassword, uint32_t *lpRet) { *lpRet = DOG_NOT_FOUND; }
void SetCascade_Dog(uint16_t cascade, uint32_t password, uint16_t newCascade, uint32_t *lpRet) { *lpRet = DOG_NOT_FOUND; }
void GetCurrentNo_Dog(uint16_t cascade, uint32_t *lpCurrentNo, uint32_t *lpRet) { *lpRet = DOG_NOT_FOUND; }
