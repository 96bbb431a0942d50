/*
 * Stand-in for the scanner's native driver library, HardwareAbstractionLayer.dll, which this
 * machine lacks. It is not the driver: it keeps a rack of 24 PP and 24 CC panels in memory,
 * read from the text file named by HAL_RACK, and answers the calls of HardwareAbstractionLayerImpl
 * from it. LED changes go to standard output and to a log that popLogMessage hands back, oldest
 * first. Every call returns 0 when it fails.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define PANELS 24
#define PORTS 24
#define BUFFER 256
#define LOG 64

enum { NO_ERROR = 0, TIME_OUT = 2, INVALID = 3 };
enum { ON = 0x11, OFF = 0xFF };
enum { CONNECTED = 0x00, DISCONNECTED = 0x11, OPEN = 0x22, UNDEF = 0x99 };

typedef struct { unsigned char softwareVersion, hardwareVersion, nPorts; } PanelInfo;
typedef struct { unsigned char byte1, byte2, byte3; } PanelID;

typedef struct {
    int present;
    PanelInfo info;
    PanelID id;
    unsigned char led;
    unsigned char portLed[PORTS];
    int outlet[PORTS]; /* PP panels only */
} PanelState;

static PanelState panels[2][PANELS];
static unsigned char cords[PANELS][PORTS][PANELS][PORTS];
static int loaded, lastError;
static int timeouts[4], baudRates[4], modes[4];
static unsigned char scannerLed = OFF;
static unsigned char selectedPanel[2], selectedPort[2];
static unsigned char received[4][BUFFER];
static int nReceived[4];
static char logged[LOG][BUFFER];
static int nLogged;

static const char *typeNames[] = { "PP", "CC" };
static const char *errorNames[] = { "NoErrorOccured", "CommandReceivedWithCheckSumError",
    "ComunicationTimeOut", "InvalidPortNumber", "InvalidPortPinNumber" };

static void load(void)
{
    const char *path = getenv("HAL_RACK");
    char line[256], type[8];
    int a, b, c, d, t;
    FILE *f;
    if (loaded) return;
    loaded = 1;
    for (t = 0; t < 2; t++)
        for (a = 0; a < PANELS; a++) {
            panels[t][a].led = OFF;
            memset(panels[t][a].portLed, OFF, PORTS);
            for (b = 0; b < PORTS; b++) panels[t][a].outlet[b] = OPEN;
        }
    if (!path || !(f = fopen(path, "r"))) return;
    while (fgets(line, sizeof line, f)) {
        if (sscanf(line, "panel %7s %i", type, &a) == 2 && a >= 0 && a < PANELS)
            panels[strcmp(type, "CC") == 0][a].present = 1;
        else if (sscanf(line, "cord %i %i %i %i", &a, &b, &c, &d) == 4 &&
                 a >= 0 && a < PANELS && b >= 0 && b < PORTS && c >= 0 && c < PANELS && d >= 0 && d < PORTS)
            cords[a][b][c][d] = 1;
        else if (sscanf(line, "outlet %i %i %i", &a, &b, &c) == 3 && a >= 0 && a < PANELS && b >= 0 && b < PORTS)
            panels[0][a].outlet[b] = c;
    }
    fclose(f);
}

/* Sets the last error and gives the call's result. */
static int result(int error)
{
    lastError = error;
    return error == NO_ERROR;
}

static int badBoard(int obj) { return obj < 1 || obj > 3; }
static int badLed(int state) { return state != ON && state != OFF; }
static int badMode(int mode) { return mode != 0x11 && (mode < 0x20 || mode > 0x22); }

/* Checks a panel (and port, where one is given) and gives the error a call on it meets. */
static int check(int type, int panel, int port)
{
    load();
    if (type > 1 || panel >= PANELS || port >= PORTS) return INVALID;
    return panels[type][panel].present ? NO_ERROR : TIME_OUT;
}

/* Keeps the newest LOG messages; the oldest is dropped when the log is full. */
static void showLed(unsigned char *led, unsigned char state, const char *what)
{
    if (*led == state) return;
    *led = state;
    if (nLogged == LOG) memmove(logged[0], logged[1], --nLogged * BUFFER);
    sprintf(logged[nLogged], "LED %s %s", what, state == ON ? "on" : "off");
    printf("%s\n", logged[nLogged++]);
    fflush(stdout);
}

int setTimeout(unsigned char obj, int mSec)
{
    if (badBoard(obj) || mSec <= 0) return result(INVALID);
    timeouts[obj] = mSec;
    return result(NO_ERROR);
}

int setBaudRate(unsigned char obj, int baudRate)
{
    if (badBoard(obj) || baudRate <= 0) return result(INVALID);
    baudRates[obj] = baudRate;
    return result(NO_ERROR);
}

int setTimeoutAll(int mSec)
{
    return setTimeout(1, mSec) && setTimeout(2, mSec) && setTimeout(3, mSec);
}

int setBaudRateAll(int baudRate)
{
    return setBaudRate(1, baudRate) && setBaudRate(2, baudRate) && setBaudRate(3, baudRate);
}

int getLastError(unsigned char obj, int *error)
{
    if (badBoard(obj)) return 0;
    *error = lastError;
    return 1;
}

int getErrorDescription(int errorCode, unsigned char *msg, int *nBytes)
{
    if (errorCode < 0 || errorCode > 4) return 0;
    *nBytes = (int)strlen(errorNames[errorCode]) + 1;
    memcpy(msg, errorNames[errorCode], *nBytes);
    return 1;
}

/* msg has room for BUFFER bytes; an empty log gives an empty msg and 0. */
int popLogMessage(char *msg)
{
    *msg = 0;
    if (nLogged == 0) return 0;
    strcpy(msg, logged[0]);
    memmove(logged[0], logged[1], --nLogged * BUFFER);
    return 1;
}

int AreAliveScanner(void)
{
    return result(NO_ERROR);
}

int AreAlivePanel(unsigned char type, unsigned char panel)
{
    return result(check(type, panel, 0));
}

int getPanelInfo(unsigned char type, unsigned char panel, PanelInfo *info)
{
    int error = check(type, panel, 0);
    if (error == NO_ERROR) *info = panels[type][panel].info;
    return result(error);
}

int setPanelInfo(unsigned char type, unsigned char panel, PanelInfo info)
{
    int error = check(type, panel, 0);
    if (error == NO_ERROR) panels[type][panel].info = info;
    return result(error);
}

int getPanelID(unsigned char type, unsigned char panel, PanelID *id)
{
    int error = check(type, panel, 0);
    if (error == NO_ERROR) *id = panels[type][panel].id;
    return result(error);
}

int setPanelID(unsigned char type, unsigned char panel, const unsigned char *id)
{
    int error = check(type, panel, 0);
    if (error == NO_ERROR) memcpy(&panels[type][panel].id, id, 3);
    return result(error);
}

int setPortLed(unsigned char type, unsigned char panel, unsigned char port, unsigned char state)
{
    char what[48];
    int error = check(type, panel, port);
    if (error == NO_ERROR && badLed(state)) error = INVALID;
    if (error != NO_ERROR) return result(error);
    sprintf(what, "%s panel %d port %d", typeNames[type], panel, port);
    showLed(&panels[type][panel].portLed[port], state, what);
    return result(NO_ERROR);
}

int setPanelLed(unsigned char type, unsigned char panel, unsigned char state)
{
    char what[32];
    int error = check(type, panel, 0);
    if (error == NO_ERROR && badLed(state)) error = INVALID;
    if (error != NO_ERROR) return result(error);
    sprintf(what, "%s panel %d", typeNames[type], panel);
    showLed(&panels[type][panel].led, state, what);
    return result(NO_ERROR);
}

int setScannerLed(unsigned char state)
{
    if (badLed(state)) return result(INVALID);
    showLed(&scannerLed, state, "scanner");
    return result(NO_ERROR);
}

int isPatchCordConnected(unsigned char ppPanel, unsigned char ppPort, unsigned char ccPanel,
                         unsigned char ccPort, int isFirstIteration, int *isConnected)
{
    int error = check(0, ppPanel, ppPort);
    if (error == NO_ERROR) error = check(1, ccPanel, ccPort);
    if (error == NO_ERROR) *isConnected = cords[ppPanel][ppPort][ccPanel][ccPort];
    return result(error);
}

int getOutletStatus(unsigned char ppPanel, unsigned char ppPort, int isFirstIteration, int *status)
{
    int error = check(0, ppPanel, ppPort);
    if (error == NO_ERROR) *status = panels[0][ppPanel].outlet[ppPort];
    return result(error);
}

/* The old API: calls that act on the selected panels and ports. */
static int selectPanel(int type, unsigned char panel)
{
    int error = check(type, panel, 0);
    if (error == NO_ERROR) selectedPanel[type] = panel;
    return result(error);
}

static int selectPort(int type, unsigned char port)
{
    if (port >= PORTS) return result(INVALID);
    selectedPort[type] = port;
    return result(NO_ERROR);
}

int selectPpPanel(unsigned char panel) { return selectPanel(0, panel); }
int selectCcPanel(unsigned char panel) { return selectPanel(1, panel); }
int selectPpPort(unsigned char port) { return selectPort(0, port); }
int selectCcPort(unsigned char port) { return selectPort(1, port); }

static int setMode(int obj, unsigned char mode)
{
    if (badMode(mode)) return result(INVALID);
    modes[obj] = mode;
    return result(NO_ERROR);
}

int setScanner(unsigned char mode) { return setMode(3, mode); }
int setPpPanel(unsigned char mode) { return setMode(1, mode); }
int setCcPanel(unsigned char mode) { return setMode(2, mode); }

static int getMode(int obj, int *testResult)
{
    int connected = 0;
    if (modes[obj] == 0) {
        *testResult = UNDEF;
        return result(NO_ERROR);
    }
    if (modes[obj] != 0x11)
        return getOutletStatus(selectedPanel[0], selectedPort[0], 1, testResult);
    if (!isPatchCordConnected(selectedPanel[0], selectedPort[0], selectedPanel[1], selectedPort[1], 1, &connected))
        return 0;
    *testResult = connected ? CONNECTED : DISCONNECTED;
    return 1;
}

int getScanner(int *testResult) { return getMode(3, testResult); }
int getPpPanel(int *testResult) { return getMode(1, testResult); }
int getCcPanel(int *testResult) { return getMode(2, testResult); }

int setPpPanelPanelInfo(PanelInfo info) { return setPanelInfo(0, selectedPanel[0], info); }
int setCcPanelPanelInfo(PanelInfo info) { return setPanelInfo(1, selectedPanel[1], info); }
int getPpPanelPanelInfo(PanelInfo *info) { return getPanelInfo(0, selectedPanel[0], info); }
int getCcPanelPanelInfo(PanelInfo *info) { return getPanelInfo(1, selectedPanel[1], info); }
int setPpPanelPanelID(const unsigned char *id) { return setPanelID(0, selectedPanel[0], id); }
int setCcPanelPanelID(const unsigned char *id) { return setPanelID(1, selectedPanel[1], id); }
int getPpPanelPanelID(PanelID *id) { return getPanelID(0, selectedPanel[0], id); }
int getCcPanelPanelID(PanelID *id) { return getPanelID(1, selectedPanel[1], id); }
int setPpPanelLed(unsigned char state) { return setPanelLed(0, selectedPanel[0], state); }
int setCcPanelLed(unsigned char state) { return setPanelLed(1, selectedPanel[1], state); }
int setPpPortLed(unsigned char port, unsigned char state) { return setPortLed(0, selectedPanel[0], port, state); }
int setCcPortLed(unsigned char port, unsigned char state) { return setPortLed(1, selectedPanel[1], port, state); }

/* Each board is looped back: what is sent waits there until it is received. */
int send(unsigned char obj, const unsigned char *buff, int nBufSize)
{
    if (badBoard(obj) || nBufSize < 0 || nReceived[obj] + nBufSize > BUFFER) return result(INVALID);
    memcpy(received[obj] + nReceived[obj], buff, nBufSize);
    nReceived[obj] += nBufSize;
    return result(NO_ERROR);
}

int recive(unsigned char obj, unsigned char *buff, int nBufSize)
{
    int n;
    if (badBoard(obj) || nBufSize < 0) return result(INVALID);
    if (nReceived[obj] == 0) return result(TIME_OUT);
    n = nBufSize < nReceived[obj] ? nBufSize : nReceived[obj];
    memcpy(buff, received[obj], n);
    nReceived[obj] -= n;
    memmove(received[obj], received[obj] + n, nReceived[obj]);
    return result(NO_ERROR);
}
