/* Stand-in for the native licence key validator CS_Zoo_Service.dll. It is a licence check, so it
   accepts no key: it writes none of its outputs and always returns a nonzero (refusing) code. */
#include <stdint.h>

int CS_LicKey_Validator(const uint16_t *productKey, uint16_t *serialNumber, int serialNumberLength,
                        int *licensedNumSeats, int *productVersion, int *expireDay, int *expireMonth,
                        int *expireYear)
{
    return 1;
}
