/*
 * Stand-in for riosscreen.dll, the native console screen renderer that RiosScreen (002) imports.
 * It draws nothing and has no window: it keeps the callbacks RC_Start hands it, reports the
 * managed (NAudio) audio path, never asks for shut-down, and takes every other message without
 * effect, so the managed code that calls the screen runs on a machine without the real renderer.
 * The client configuration it is given (MsgConfig_SetAllParameters / MsgConfig_ApplyAndRestart) is
 * kept in riosscreen.cfg beside this library, and RC_Start hands it back as RSCP_CLIENTCONFIG.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stddef.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef void (*send_bsci_cb)(int32_t siteID, void *buffer, int32_t length);
typedef void (*rscp_cb)(void *buffer, int32_t length);
typedef void (*session_cb)(int32_t siteID, int32_t appletID, void *guid, int32_t netID, void *assetList, int32_t numAssets);

static send_bsci_cb on_send_bsci;
static rscp_cb on_rscp;
static session_cb on_session;

/* riosscreen.cfg in the folder this library was loaded from. */
static FILE *open_config(const char *mode)
{
	Dl_info info;
	char path[4096];
	const char *slash;

	if (dladdr((void *)open_config, &info) == 0 || info.dli_fname == NULL)
		return NULL;
	slash = strrchr(info.dli_fname, '/');
	snprintf(path, sizeof path, "%.*sriosscreen.cfg", slash ? (int)(slash - info.dli_fname + 1) : 0, info.dli_fname);
	return fopen(path, mode);
}

/* The configuration's own encoding, as ClientConfigModel.SaveClientCFG sends it. */
static void keep_config(void *mptr, int32_t length)
{
	FILE *f = open_config("wb");

	if (f == NULL)
		return;
	fwrite(mptr, 1, (size_t)length, f);
	fclose(f);
}

/* TRSCPClientConfig (MsgSize, Code RSCP_CLIENTCONFIG 80, Operation 0: set all parameters), then the kept configuration. */
static void hand_back_config(void)
{
	FILE *f = open_config("rb");
	uint32_t *msg;
	long length;

	if (f == NULL)
		return;
	fseek(f, 0, SEEK_END);
	length = ftell(f);
	fseek(f, 0, SEEK_SET);
	msg = length > 0 ? malloc(12 + (size_t)length) : NULL;
	if (msg != NULL && fread(msg + 3, 1, (size_t)length, f) == (size_t)length)
	{
		msg[0] = 12 + (uint32_t)length;
		msg[1] = 80;
		msg[2] = 0;
		on_rscp(msg, (int32_t)msg[0]);
	}
	free(msg);
	fclose(f);
}

int32_t RC_Start(send_bsci_cb cbBSCI, rscp_cb cbRSCP, session_cb cbSession)
{
	on_send_bsci = cbBSCI;
	on_rscp = cbRSCP;
	on_session = cbSession;
	hand_back_config();
	return 0;
}

void RC_Stop(void)
{
	on_send_bsci = NULL;
	on_rscp = NULL;
	on_session = NULL;
}

uint32_t RC_Idle(void) { return 0; }
uint32_t RC_StartAudio(void) { return 0; }
uint32_t RC_StopAudio(void) { return 0; }
uint32_t RC_IsUsingNAudio(void) { return 1; }
uint32_t RC_SendDispatchToneIfEnabled(void) { return 0; }
void *GetMainWindow(void) { return NULL; }

void RC_OnBSCIMessage(int32_t siteID, void *msg, int32_t len) { }
void RC_OnRSCPMessage(void *msg, int32_t len) { }
void RC_OnSiteConnectionEvent(uint16_t siteID, int32_t eCode) { }

void Msg_VideoEvent(uint32_t assetID, uint32_t eventCode) { }
void Msg_MediaSessionCommand(uint32_t commandCode, uint32_t assetID, void *guid) { }
void Msg_SetFootpedalChannel(uint32_t netId) { }
void Msg_SetNetVolume(uint32_t netId, double netVolume) { }
void Msg_ChannelPttDown(uint32_t netId) { }
void Msg_ChannelPttUp(uint32_t netId) { }
void Msg_AssetPttDown(uint32_t assetId) { }
void Msg_AssetPttUp(uint32_t assetId) { }
void MsgConfig_SetSiteList(void *mptr, int32_t length) { }
void MsgConfig_SetAllParameters(void *mptr, int32_t length) { keep_config(mptr, length); }
void MsgConfig_ApplyAndRestart(void *mptr, int32_t length) { keep_config(mptr, length); }
void SetPttDownState(int32_t pttDown) { }
