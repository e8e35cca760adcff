/* Stand-in for the Windows IP Helper API (iphlpapi.dll) functions that ARP.cs, ManageIPAddresses.cs and
   ManageRouting.cs call, for running under Mono on Linux. It keeps its own address table (taken from the
   machine's IPv4 interfaces) and route table (their subnets); the calls read and change these tables only. */
#include <ifaddrs.h>
#include <net/if.h>
#include <netinet/in.h>
#include <arpa/inet.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define NO_ERROR 0
#define ERROR_BAD_NET_NAME 67
#define ERROR_BUFFER_OVERFLOW 111
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_NOT_FOUND 1168
#define ERROR_OBJECT_ALREADY_EXISTS 5010
#define MAX_ROWS 64

/* Structures as the callers declare them (Model/Common/Socket/IPHelper.cs, DnsClient.cs) */
typedef struct { unsigned char b[4]; } IPAddr;

typedef struct
{
    uint32_t dwAddr, dwIndex, dwMask, dwBCastAddr, dwReasmSize;
    uint16_t unused1, wType;
} MIB_IPADDRROW;

typedef struct
{
    uint32_t dwForwardDest, dwForwardMask, dwForwardPolicy, dwForwardNextHop;
    int32_t dwForwardIfIndex;
    uint32_t dwForwardType, dwForwardProto, dwForwardAge, dwForwardNextHopAS;
    int32_t dwForwardMetric1, dwForwardMetric2, dwForwardMetric3, dwForwardMetric4, dwForwardMetric5;
} MIB_IPFORWARDROW;

typedef struct
{
    uint32_t Family;
    uint64_t InterfaceLuid;
    int32_t InterfaceIndex;
    uint32_t MaxReassemblySize;
    uint64_t InterfaceIdentifier;
    uint32_t MinRouterAdvertisementInterval, MaxRouterAdvertisementInterval;
    int32_t Flags[9];
    uint32_t RouterDiscoveryBehavior, DadTransmits, BaseReachableTime, RetransmitTime, PathMtuDiscoveryTimeout;
    uint32_t LinkLocalAddressBehavior, LinkLocalAddressTimeout, ZoneIndices[10], SitePrefixLength;
    int32_t Metric;
} MIB_IPINTERFACE_ROW;

typedef struct IP_ADDR_STRING
{
    struct IP_ADDR_STRING *Next;
    char IpAddress[16];
    char IpMask[16];
    int32_t Context;
} IP_ADDR_STRING;

typedef struct IP_ADAPTER_INFO
{
    struct IP_ADAPTER_INFO *Next;
    int32_t ComboIndex;
    char AdapterName[260];
    char AdapterDescription[132];
    uint32_t AddressLength;
    unsigned char Address[8];
    int32_t Index;
    uint32_t Type, DhcpEnabled;
    void *CurrentIpAddress;
    IP_ADDR_STRING IpAddressList, GatewayList, DhcpServer;
    int32_t HaveWins;
    IP_ADDR_STRING PrimaryWinsServer, SecondaryWinsServer;
    int32_t LeaseObtained, LeaseExpires;
} IP_ADAPTER_INFO;

typedef struct
{
    MIB_IPADDRROW row;
    int32_t context;
} ADDRESS;

static ADDRESS _addresses[MAX_ROWS];
static int _addressCount;
static int _nextContext = 1;
static MIB_IPFORWARDROW _routes[MAX_ROWS];
static int _routeCount;
static pthread_once_t _once = PTHREAD_ONCE_INIT;

static void addAddress(uint32_t addr, uint32_t mask, uint32_t index)
{
    ADDRESS *a = &_addresses[_addressCount++];
    memset(a, 0, sizeof(*a));
    a->row.dwAddr = addr;
    a->row.dwIndex = index;
    a->row.dwMask = mask;
    a->row.dwBCastAddr = 1;
    a->row.dwReasmSize = 65535;
    a->context = _nextContext++;
}

/* The tables start from the machine's IPv4 interfaces: one address each, one route to its subnet. */
static void init(void)
{
    struct ifaddrs *list, *i;
    if (getifaddrs(&list) != 0)
        return;
    for (i = list; i != NULL && _addressCount < MAX_ROWS; i = i->ifa_next)
    {
        if (i->ifa_addr == NULL || i->ifa_addr->sa_family != AF_INET)
            continue;
        uint32_t addr = ((struct sockaddr_in *)i->ifa_addr)->sin_addr.s_addr;
        uint32_t mask = ((struct sockaddr_in *)i->ifa_netmask)->sin_addr.s_addr;
        uint32_t index = if_nametoindex(i->ifa_name);
        addAddress(addr, mask, index);
        MIB_IPFORWARDROW *r = &_routes[_routeCount++];
        memset(r, 0, sizeof(*r));
        r->dwForwardDest = addr & mask;
        r->dwForwardMask = mask;
        r->dwForwardNextHop = addr;
        r->dwForwardIfIndex = index;
        r->dwForwardType = 3;
        r->dwForwardProto = 2;
        r->dwForwardMetric1 = 1;
    }
    freeifaddrs(list);
}

static ADDRESS *findAddress(uint32_t addr)
{
    for (int i = 0; i < _addressCount; i++)
        if (_addresses[i].row.dwAddr == addr)
            return &_addresses[i];
    return NULL;
}

static uint32_t toUInt32(IPAddr a)
{
    uint32_t v;
    memcpy(&v, a.b, 4);
    return v;
}

int AddIPAddress(IPAddr Address, IPAddr IpMask, int IfIndex, int *NTEContext, int *NTEInstance)
{
    pthread_once(&_once, init);
    if (findAddress(toUInt32(Address)) != NULL)
        return ERROR_OBJECT_ALREADY_EXISTS;
    if (_addressCount == MAX_ROWS)
        return ERROR_INSUFFICIENT_BUFFER;
    addAddress(toUInt32(Address), toUInt32(IpMask), IfIndex);
    *NTEContext = _addresses[_addressCount - 1].context;
    *NTEInstance = 0;
    return NO_ERROR;
}

int DeleteIPAddress(int NTEContext)
{
    pthread_once(&_once, init);
    for (int i = 0; i < _addressCount; i++)
    {
        if (_addresses[i].context == NTEContext)
        {
            _addresses[i] = _addresses[--_addressCount];
            return NO_ERROR;
        }
    }
    return ERROR_NOT_FOUND;
}

int GetIpAddrTable(void *pIpAddrTable, int *pdwSize, int bOrder)
{
    pthread_once(&_once, init);
    int needed = 4 + _addressCount * (int)sizeof(MIB_IPADDRROW);
    if (pIpAddrTable == NULL || *pdwSize < needed)
    {
        *pdwSize = needed;
        return ERROR_INSUFFICIENT_BUFFER;
    }
    *(uint32_t *)pIpAddrTable = _addressCount;
    MIB_IPADDRROW *rows = (MIB_IPADDRROW *)((char *)pIpAddrTable + 4);
    for (int i = 0; i < _addressCount; i++)
        rows[i] = _addresses[i].row;
    return NO_ERROR;
}

/* One adapter per interface index, its addresses chained after the adapters in the buffer. */
int GetAdaptersInfo(void *pAdapterInfo, int64_t *pBufOutLen)
{
    pthread_once(&_once, init);
    int indexes[MAX_ROWS], adapterCount = 0;
    for (int i = 0; i < _addressCount; i++)
    {
        int j = 0;
        while (j < adapterCount && indexes[j] != (int)_addresses[i].row.dwIndex)
            j++;
        if (j == adapterCount)
            indexes[adapterCount++] = _addresses[i].row.dwIndex;
    }
    int64_t needed = adapterCount * (int64_t)sizeof(IP_ADAPTER_INFO) + _addressCount * (int64_t)sizeof(IP_ADDR_STRING);
    if (adapterCount == 0)
        return ERROR_NOT_FOUND;
    if (*pBufOutLen < needed)
    {
        *pBufOutLen = needed;
        return ERROR_BUFFER_OVERFLOW;
    }
    memset(pAdapterInfo, 0, needed);
    IP_ADAPTER_INFO *adapters = (IP_ADAPTER_INFO *)pAdapterInfo;
    IP_ADDR_STRING *extra = (IP_ADDR_STRING *)(adapters + adapterCount);
    for (int j = 0; j < adapterCount; j++)
    {
        IP_ADAPTER_INFO *a = &adapters[j];
        a->Next = j + 1 < adapterCount ? &adapters[j + 1] : NULL;
        a->ComboIndex = a->Index = indexes[j];
        if_indextoname(indexes[j], a->AdapterName);
        strcpy(a->AdapterDescription, a->AdapterName);
        a->Type = 6;
        IP_ADDR_STRING *last = NULL;
        for (int i = 0; i < _addressCount; i++)
        {
            if ((int)_addresses[i].row.dwIndex != indexes[j])
                continue;
            IP_ADDR_STRING *s = last == NULL ? &a->IpAddressList : extra++;
            if (last != NULL)
                last->Next = s;
            inet_ntop(AF_INET, &_addresses[i].row.dwAddr, s->IpAddress, sizeof(s->IpAddress));
            inet_ntop(AF_INET, &_addresses[i].row.dwMask, s->IpMask, sizeof(s->IpMask));
            s->Context = _addresses[i].context;
            last = s;
        }
    }
    return NO_ERROR;
}

/* Answers only for addresses in the table: the MAC of the interface holding it; else "not found". */
int SendARP(IPAddr DestIP, IPAddr SrcIP, uint64_t *pMacAddr, uint64_t *PhyAddrLen)
{
    pthread_once(&_once, init);
    ADDRESS *a = findAddress(toUInt32(DestIP));
    char name[IF_NAMESIZE], path[64];
    unsigned int mac[6];
    if (a == NULL || if_indextoname(a->row.dwIndex, name) == NULL)
        return ERROR_BAD_NET_NAME;
    snprintf(path, sizeof(path), "/sys/class/net/%s/address", name);
    FILE *f = fopen(path, "r");
    if (f == NULL)
        return ERROR_BAD_NET_NAME;
    int n = fscanf(f, "%x:%x:%x:%x:%x:%x", &mac[0], &mac[1], &mac[2], &mac[3], &mac[4], &mac[5]);
    fclose(f);
    if (n != 6)
        return ERROR_BAD_NET_NAME;
    *pMacAddr = 0;
    for (int i = 0; i < 6; i++)
        *pMacAddr |= (uint64_t)mac[i] << (i * 8);
    *PhyAddrLen = 6;
    return NO_ERROR;
}

int GetIpForwardTable(void *pIpForwardTable, int *pdwSize, int bOrder)
{
    pthread_once(&_once, init);
    int needed = 4 + _routeCount * (int)sizeof(MIB_IPFORWARDROW);
    if (pIpForwardTable == NULL || *pdwSize < needed)
    {
        *pdwSize = needed;
        return ERROR_INSUFFICIENT_BUFFER;
    }
    *(uint32_t *)pIpForwardTable = _routeCount;
    memcpy((char *)pIpForwardTable + 4, _routes, _routeCount * sizeof(MIB_IPFORWARDROW));
    return NO_ERROR;
}

static int findRoute(const MIB_IPFORWARDROW *pRoute)
{
    for (int i = 0; i < _routeCount; i++)
        if (_routes[i].dwForwardDest == pRoute->dwForwardDest && _routes[i].dwForwardMask == pRoute->dwForwardMask &&
            _routes[i].dwForwardIfIndex == pRoute->dwForwardIfIndex)
            return i;
    return -1;
}

int CreateIpForwardEntry(MIB_IPFORWARDROW *pRoute)
{
    pthread_once(&_once, init);
    if (findRoute(pRoute) >= 0)
        return ERROR_OBJECT_ALREADY_EXISTS;
    if (_routeCount == MAX_ROWS)
        return ERROR_INSUFFICIENT_BUFFER;
    _routes[_routeCount++] = *pRoute;
    return NO_ERROR;
}

int DeleteIpForwardEntry(MIB_IPFORWARDROW *pRoute)
{
    pthread_once(&_once, init);
    int i = findRoute(pRoute);
    if (i < 0)
        return ERROR_NOT_FOUND;
    _routes[i] = _routes[--_routeCount];
    return NO_ERROR;
}

int GetIpInterfaceEntry(MIB_IPINTERFACE_ROW *Row)
{
    pthread_once(&_once, init);
    for (int i = 0; i < _addressCount; i++)
    {
        if (Row->Family == AF_INET && (int)_addresses[i].row.dwIndex == Row->InterfaceIndex)
        {
            Row->Metric = 1;
            return NO_ERROR;
        }
    }
    return ERROR_NOT_FOUND;
}

/* The route whose subnet holds the address, the longest mask first. */
int GetBestRoute(uint32_t dwDestAddr, uint32_t dwSourceAddr, MIB_IPFORWARDROW *pBestRoute)
{
    pthread_once(&_once, init);
    int best = -1;
    for (int i = 0; i < _routeCount; i++)
        if ((dwDestAddr & _routes[i].dwForwardMask) == _routes[i].dwForwardDest &&
            (best < 0 || ntohl(_routes[i].dwForwardMask) > ntohl(_routes[best].dwForwardMask)))
            best = i;
    if (best < 0)
        return ERROR_NOT_FOUND;
    *pBestRoute = _routes[best];
    return NO_ERROR;
}
