/*
 * Stand-in for the Windows packet filter (iphlpapi.dll's Pf* calls), which exists only on
 * Windows. It is built into libiphlpapi.so beside Project1.exe when not on Windows, so that the
 * program's DllImport("iphlpapi.dll") finds it. It filters no packets: it keeps each filter
 * interface, its bound address and its inbound and outbound filters in memory, answers as the
 * real calls do (0 on success, 6 for an unknown handle) and writes one line to standard error
 * for each change.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define MAX_INTERFACES 64

typedef struct {
    uint32_t dwFilterFlags;
    uint32_t dwRule;
    int32_t pfatType;
    uint8_t *SrcAddr;
    uint8_t *SrcMask;
    uint8_t *DstAddr;
    uint8_t *DstMask;
    uint32_t dwProtocol;
    uint32_t fLateBound;
    uint16_t wSrcPort;
    uint16_t wDstPort;
    uint16_t wSrcPortHighRange;
    uint16_t wDstPortHighRange;
} PF_FILTER_DESCRIPTOR;

typedef struct {
    uint8_t src[4], src_mask[4], dst[4], dst_mask[4];
    uint32_t protocol;
    uint16_t src_port, dst_port, src_port_high, dst_port_high;
} filter;

typedef struct {
    int used, bound;
    uint8_t address[4];
    filter *filters[2];  /* 0 inbound, 1 outbound */
    int count[2];
} interface;

static interface interfaces[MAX_INTERFACES + 1];  /* handle i is interfaces[i]; 0 is never used */
static const char *direction_name[2] = { "in", "out" };

/* The program passes the handle as a 32-bit value: only the low 32 bits count. */
static interface *find(void *handle)
{
    uint32_t h = (uint32_t)(uintptr_t)handle;
    if (h == 0 || h > MAX_INTERFACES || !interfaces[h].used)
        return NULL;
    return &interfaces[h];
}

static filter from_descriptor(const PF_FILTER_DESCRIPTOR *d)
{
    filter f;
    memcpy(f.src, d->SrcAddr, 4);
    memcpy(f.src_mask, d->SrcMask, 4);
    memcpy(f.dst, d->DstAddr, 4);
    memcpy(f.dst_mask, d->DstMask, 4);
    f.protocol = d->dwProtocol;
    f.src_port = d->wSrcPort;
    f.dst_port = d->wDstPort;
    f.src_port_high = d->wSrcPortHighRange;
    f.dst_port_high = d->wDstPortHighRange;
    return f;
}

static void print_filter(const char *what, uint32_t h, int direction, const filter *f)
{
    fprintf(stderr, "iphlpapi stub: interface %u %s %s filter %u.%u.%u.%u/%u.%u.%u.%u -> %u.%u.%u.%u/%u.%u.%u.%u protocol %u ports %u-%u -> %u-%u\n",
            h, what, direction_name[direction],
            f->src[0], f->src[1], f->src[2], f->src[3], f->src_mask[0], f->src_mask[1], f->src_mask[2], f->src_mask[3],
            f->dst[0], f->dst[1], f->dst[2], f->dst[3], f->dst_mask[0], f->dst_mask[1], f->dst_mask[2], f->dst_mask[3],
            f->protocol, f->src_port, f->src_port_high, f->dst_port, f->dst_port_high);
}

uint32_t PfCreateInterface(uint32_t dwName, int inAction, int outAction, int bUseLog, int bMustBeUnique, void **ppInterface)
{
    (void)dwName; (void)bUseLog; (void)bMustBeUnique;
    for (uintptr_t h = 1; h <= MAX_INTERFACES; h++) {
        if (!interfaces[h].used) {
            memset(&interfaces[h], 0, sizeof(interface));
            interfaces[h].used = 1;
            *ppInterface = (void *)h;
            fprintf(stderr, "iphlpapi stub: interface %u created (default action in %s, out %s)\n",
                    (unsigned)h, inAction ? "drop" : "forward", outAction ? "drop" : "forward");
            return 0;
        }
    }
    return ERROR_INVALID_PARAMETER;
}

uint32_t PfBindInterfaceToIPAddress(void *pInterface, int pfatLinkType, const uint8_t *IPAddr)
{
    interface *i = find(pInterface);
    (void)pfatLinkType;
    if (i == NULL)
        return ERROR_INVALID_HANDLE;
    memcpy(i->address, IPAddr, 4);
    i->bound = 1;
    fprintf(stderr, "iphlpapi stub: interface %u bound to %u.%u.%u.%u\n", (uint32_t)(uintptr_t)pInterface,
            IPAddr[0], IPAddr[1], IPAddr[2], IPAddr[3]);
    return 0;
}

uint32_t PfAddFiltersToInterface(void *ih, uint32_t cInFilters, const PF_FILTER_DESCRIPTOR *pfiltIn,
                                 uint32_t cOutFilters, const PF_FILTER_DESCRIPTOR *pfiltOut, void *pfHandle)
{
    interface *i = find(ih);
    uint32_t counts[2] = { cInFilters, cOutFilters };
    const PF_FILTER_DESCRIPTOR *lists[2] = { pfiltIn, pfiltOut };
    (void)pfHandle;
    if (i == NULL)
        return ERROR_INVALID_HANDLE;
    for (int dir = 0; dir < 2; dir++) {
        for (uint32_t k = 0; k < counts[dir]; k++) {
            filter f = from_descriptor(&lists[dir][k]);
            filter *grown = realloc(i->filters[dir], (i->count[dir] + 1) * sizeof(filter));
            if (grown == NULL)
                return ERROR_INVALID_PARAMETER;
            i->filters[dir] = grown;
            i->filters[dir][i->count[dir]++] = f;
            print_filter("added", (uint32_t)(uintptr_t)ih, dir, &f);
        }
    }
    return 0;
}

uint32_t PfRemoveFiltersFromInterface(void *ih, uint32_t cInFilters, const PF_FILTER_DESCRIPTOR *pfiltIn,
                                      uint32_t cOutFilters, const PF_FILTER_DESCRIPTOR *pfiltOut)
{
    interface *i = find(ih);
    uint32_t counts[2] = { cInFilters, cOutFilters };
    const PF_FILTER_DESCRIPTOR *lists[2] = { pfiltIn, pfiltOut };
    uint32_t result = 0;
    if (i == NULL)
        return ERROR_INVALID_HANDLE;
    for (int dir = 0; dir < 2; dir++) {
        for (uint32_t k = 0; k < counts[dir]; k++) {
            filter f = from_descriptor(&lists[dir][k]);
            int found = -1;
            for (int j = 0; j < i->count[dir] && found < 0; j++)
                if (memcmp(&i->filters[dir][j], &f, sizeof(filter)) == 0)
                    found = j;
            if (found < 0) {
                print_filter("does not hold", (uint32_t)(uintptr_t)ih, dir, &f);
                result = ERROR_INVALID_PARAMETER;
                continue;
            }
            i->filters[dir][found] = i->filters[dir][--i->count[dir]];
            print_filter("removed", (uint32_t)(uintptr_t)ih, dir, &f);
        }
    }
    return result;
}

uint32_t PfUnBindInterface(void *pInterface)
{
    interface *i = find(pInterface);
    if (i == NULL)
        return ERROR_INVALID_HANDLE;
    i->bound = 0;
    fprintf(stderr, "iphlpapi stub: interface %u unbound\n", (uint32_t)(uintptr_t)pInterface);
    return 0;
}

uint32_t PfDeleteInterface(void *pInterface)
{
    interface *i = find(pInterface);
    if (i == NULL)
        return ERROR_INVALID_HANDLE;
    free(i->filters[0]);
    free(i->filters[1]);
    memset(i, 0, sizeof(interface));
    fprintf(stderr, "iphlpapi stub: interface %u deleted with its filters\n", (uint32_t)(uintptr_t)pInterface);
    return 0;
}
