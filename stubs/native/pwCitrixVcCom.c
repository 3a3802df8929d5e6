/* Stand-in for pwCitrixVcCom.dll, the Citrix virtual channel service: no Citrix host is here.
   It writes its param to standard output and returns. */
#include <stdio.h>

void Ext_CitrixVCCom_Service_Run(const char *param)
{
    printf("%s\n", param);
    fflush(stdout);
}
