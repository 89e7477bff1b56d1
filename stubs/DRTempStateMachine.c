/*
 * STAND-IN for the DR temperature service library DRTempStateMachine.dll (a device's library).
 * It is not the device: it keeps a device's state (temperature target, state word, readings) so
 * that HardwareReal can run without the hardware. Built on Linux as libDRTempStateMachine.so.
 * Exports only the functions HardwareReal calls, Cdecl, with the signatures its DllImports declare.
 */
#include <stdint.h>
#include <string.h>

#define VI_SUCCESS 0
#define VI_INVALID_PARAMETER 2

/* Parent states and states, as G names them */
#define STANDBY_ID 5
#define IDLE_ID 13
#define CONTROLLING_ID 14
#define SET_TEMPERATURE_TARGET_ID 51

/* DR PID status codes */
#define DR_TEMP_STANDBY 2
#define DR_TEMP_STABLE 6

typedef void (*log_event_handler)(int nodeId, int severity, const char *message);

static float target = 0.0f, rate = 0.0f;
static uint8_t approach_mode = 0;
static uint32_t parent_state = STANDBY_ID, state = IDLE_ID;
static int last_signal = -1;
static log_event_handler log_handler = 0;

/* The device's limits and configuration */
static const float max_set_point = 5.0004f, max_rate = 10.0f, min_set_point = 0.0104f, min_rate = 0.005f;
static const uint8_t max_app_mode = 2;
static const double room_min_temp = 280.0004, room_max_temp = 330.0006;

/* Readings by channel, in HardwareReal's channel numbering; the sample channels follow the target */
static float temperatures[] = { 300.0f, 301.5f, 0.0f, 0.7f, 31.0f, 1050.0f, 2210.0f, 120.0f, 130.0f };
static const float powers[] = { 0.12f, 0.34f, 0.11f, 0.33f, 40.0f, 0.05f, 0.06f, 15.5f, 25.5f, 210.0f };
static const float pressures[] = { 0.0021f, 0.0450f, 62.0f, 50.0f };
static const uint32_t states[] = { 1, 1, 0, 1, 1, 5 };

int fnDRTempCtrl_SendSignal(int signal)
{
    last_signal = signal;
    return VI_SUCCESS;
}

int fnDRTempCtrl_ShutdownStateMachine(void)
{
    parent_state = STANDBY_ID;
    state = IDLE_ID;
    return VI_SUCCESS;
}

int fnDRTempCtrl_SetLogEventHandler(log_event_handler handler)
{
    log_handler = handler;
    return VI_SUCCESS;
}

int fnDRTempCtrl_SetTemperatureTarget(float new_target, float new_rate, uint8_t new_mode)
{
    if (new_target < min_set_point || new_target > max_set_point || new_rate < min_rate || new_rate > max_rate)
        return VI_INVALID_PARAMETER;
    target = new_target;
    rate = new_rate;
    approach_mode = new_mode;
    /* The device reaches its target at once */
    temperatures[0] = new_target;
    temperatures[2] = new_target;
    parent_state = CONTROLLING_ID;
    state = SET_TEMPERATURE_TARGET_ID;
    return VI_SUCCESS;
}

int fnDRTempCtrl_GetTemperatureTarget(float *out_target, float *out_rate, uint8_t *out_mode)
{
    *out_target = target;
    *out_rate = rate;
    *out_mode = approach_mode;
    return VI_SUCCESS;
}

int fnDRTempCtrl_GetTempControlStatus(int *status)
{
    *status = parent_state == CONTROLLING_ID ? DR_TEMP_STABLE : DR_TEMP_STANDBY;
    return VI_SUCCESS;
}

int fnDRTempCtrl_GetTempLimits(float *max_sp, float *max_r, uint8_t *max_mode, float *min_sp, float *min_r)
{
    *max_sp = max_set_point;
    *max_r = max_rate;
    *max_mode = max_app_mode;
    *min_sp = min_set_point;
    *min_r = min_rate;
    return VI_SUCCESS;
}

int fnDRTempCtrl_DiagGetTemperature(int therm_no, float *temp)
{
    if (therm_no < 0 || therm_no >= (int)(sizeof temperatures / sizeof *temperatures))
        return VI_INVALID_PARAMETER;
    *temp = temperatures[therm_no];
    return VI_SUCCESS;
}

int fnDRTempCtrl_DiagGetPower(int heater_no, float *power)
{
    if (heater_no < 0 || heater_no >= (int)(sizeof powers / sizeof *powers))
        return VI_INVALID_PARAMETER;
    *power = powers[heater_no];
    return VI_SUCCESS;
}

int fnDRTempCtrl_DiagGetPressure(int pressure_no, float *pressure)
{
    if (pressure_no < 0 || pressure_no >= (int)(sizeof pressures / sizeof *pressures))
        return VI_INVALID_PARAMETER;
    *pressure = pressures[pressure_no];
    return VI_SUCCESS;
}

int fnDRTempCtrl_DiagGetState(int state_no, uint32_t *out_state)
{
    int status;
    if (state_no >= 0 && state_no < (int)(sizeof states / sizeof *states))
        *out_state = states[state_no];
    else if (state_no == 6 || state_no == 7) /* sample and still PID status */
    {
        fnDRTempCtrl_GetTempControlStatus(&status);
        *out_state = (uint32_t)status;
    }
    else if (state_no == 8) /* state word: parent state in the top byte, state in the low byte */
        *out_state = (parent_state << 24) | state;
    else
        return VI_INVALID_PARAMETER;
    return VI_SUCCESS;
}

int fnDRTempCtrl_GetConfigParameter(const char *name, int *par_type, uint8_t *buffer, int64_t buffer_length)
{
    const double *value = 0;
    if (strcmp(name, "RoomTemperature:MinTemp") == 0)
        value = &room_min_temp;
    else if (strcmp(name, "RoomTemperature:MaxTemp") == 0)
        value = &room_max_temp;
    if (value == 0 || buffer_length < (int64_t)sizeof *value)
        return VI_INVALID_PARAMETER;
    *par_type = 1; /* a double */
    memcpy(buffer, value, sizeof *value);
    return VI_SUCCESS;
}
