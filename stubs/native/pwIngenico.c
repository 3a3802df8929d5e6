/* Stand-in for pwIngenico.dll, the Ingenico card reader's driver: no device is here. Each call
   returns a new malloc'd string (the caller frees it) naming the call and the param it got. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static char *answer(const char *call, const char *param)
{
    size_t size = strlen(call) + strlen(param) + 2;
    char *result = malloc(size);
    snprintf(result, size, "%s:%s", call, param);
    return result;
}

char *Ext_Ingenico_ProcessOnDemand(const char *param)
{
    return answer("ProcessOnDemand", param);
}

char *Ext_Ingenico_ProcessCardRead(const char *param)
{
    return answer("ProcessCardRead", param);
}

char *Ext_Ingenico_PwCustom(const char *param)
{
    return answer("PwCustom", param);
}
