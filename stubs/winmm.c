/*
 * Stand-in for Windows' winmm.dll, the audio device interface, built as libwinmm.so beside
 * HomePC.exe when it is not on Windows. It takes the MCI command strings that clsMusicCtrl
 * sends (open "<path>" alias <name>, play <name>, close <name>, and status <name> mode),
 * keeps each open device and whether it plays, and prints each command and the file that
 * starts to play to stderr. No sound is made.
 */
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>

#define MCIERR_INVALID_DEVICE_NAME 263
#define MCIERR_UNRECOGNIZED_COMMAND 261
#define MCIERR_FILE_NOT_FOUND 275
#define MAX_DEVICES 8

static struct device {
	char name[64];
	char path[4096];
	int playing;
} devices[MAX_DEVICES];

static struct device *find(const char *name)
{
	for (int i = 0; i < MAX_DEVICES; i++)
		if (strcmp(devices[i].name, name) == 0)
			return &devices[i];
	return NULL;
}

static unsigned int open_device(const char *args)
{
	char path[4096], name[64];
	struct stat st;
	struct device *dev;
	if (sscanf(args, "\"%4095[^\"]\" alias %63s", path, name) != 2)
		return MCIERR_UNRECOGNIZED_COMMAND;
	for (char *p = path; *p; p++)
		if (*p == '\\')
			*p = '/';
	if (stat(path, &st) != 0 || !S_ISREG(st.st_mode))
		return MCIERR_FILE_NOT_FOUND;
	if (find(name) || !(dev = find("")))
		return MCIERR_INVALID_DEVICE_NAME;
	strcpy(dev->name, name);
	strcpy(dev->path, path);
	dev->playing = 0;
	return 0;
}

unsigned int mciSendStringA(const char *command, char *ret, unsigned int length, void *callback)
{
	char verb[16], name[64], item[16] = "";
	struct device *dev;
	(void)callback;
	fprintf(stderr, "winmm: %s\n", command);
	if (ret && length)
		ret[0] = '\0';
	if (sscanf(command, "%15s", verb) != 1)
		return MCIERR_UNRECOGNIZED_COMMAND;
	if (strcmp(verb, "open") == 0)
		return open_device(command + 5);
	if (sscanf(command, "%*s %63s %15s", name, item) < 1 || !(dev = find(name)))
		return MCIERR_INVALID_DEVICE_NAME;
	if (strcmp(verb, "play") == 0) {
		dev->playing = 1;
		fprintf(stderr, "winmm: playing %s\n", dev->path);
	} else if (strcmp(verb, "close") == 0) {
		memset(dev, 0, sizeof *dev);
	} else if (strcmp(verb, "status") == 0 && strcmp(item, "mode") == 0) {
		if (ret && length)
			snprintf(ret, length, "%s", dev->playing ? "playing" : "stopped");
	} else {
		return MCIERR_UNRECOGNIZED_COMMAND;
	}
	return 0;
}
