/* Stand-in for the terminal's system libraries coredll.dll and DeviceAPI.dll (Windows CE).
 * Mono loads this library in their place (dllmap in WelviVio.exe.config). A desktop has no
 * window animation flags, no battery and no Bluetooth driver of the terminal: window longs are
 * kept per window, the power status reads mains power with a full battery, the system clock is
 * left alone, and the Bluetooth driver reports that it did not load. */
#include <stdint.h>
#include <string.h>

#define SLOTS 256
static intptr_t keys[SLOTS];
static int32_t values[SLOTS];

static int slot(intptr_t hwnd, int index)
{
    intptr_t key = hwnd * 31 + index;
    unsigned h = (unsigned)((uintptr_t)key % SLOTS);
    for (int i = 0; i < SLOTS; i++) {
        int s = (h + i) % SLOTS;
        if (keys[s] == key || keys[s] == 0) { keys[s] = key; return s; }
    }
    return h;
}

int32_t GetWindowLong(intptr_t hwnd, int32_t index) { return values[slot(hwnd, index)]; }

int32_t SetWindowLong(intptr_t hwnd, int32_t index, int32_t value)
{
    int s = slot(hwnd, index);
    int32_t old = values[s];
    values[s] = value;
    return old;
}

typedef struct { int16_t year, month, dayOfWeek, day, hour, minute, second, ms; } SYSTEMTIME;

uint32_t SetSystemTime(SYSTEMTIME *t) { (void)t; return 0; }

typedef struct {
    uint8_t acLineStatus, batteryFlag, batteryLifePercent, reserved1;
    uint32_t batteryLifeTime, batteryFullLifeTime;
    uint8_t reserved2, backupBatteryFlag, backupBatteryLifePercent, reserved3;
    uint32_t backupBatteryLifeTime, backupBatteryFullLifeTime;
} POWER_STATUS;

uint32_t GetSystemPowerStatusEx(POWER_STATUS *status, int32_t update)
{
    (void)update;
    memset(status, 0, sizeof *status);
    status->acLineStatus = 1;
    status->batteryFlag = 8;
    status->batteryLifePercent = 100;
    status->backupBatteryLifePercent = 100;
    status->batteryLifeTime = status->batteryFullLifeTime = 0xFFFFFFFF;
    return 1;
}

void SystemIdleTimerReset(void) { }

int32_t bluetooth_load(void) { return 0; }
int32_t bluetooth_unload(void) { return 0; }
