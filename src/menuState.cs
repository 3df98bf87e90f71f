/*
 * Names the menu screens and states the menu can be in.
 */
using UnityEngine;

public enum menuState {
	Menu,
	Connect,
	Upgrade,
	MissionDescription,
	Credits,
	Options,
	VideoOptions,
	AudioOptions,
	Controls,
	Quit,
	FinishedMission
}
