// The start: plays one mission level in the stand-in for Unity, doing the host's part, and prints what the game computed.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Reset clears every object, handler, input and PlayerPrefs, and opens one empty scene named
// Level1.
Host.Reset("Level1");
Build.Audio();
DataTransfer dataTransfer = Build.DataTransfer(1, 1);
GameMaster gameMaster = Build.MissionLevel(new Vector3(8, 1.5f, 0), new Vector3(8, -1.5f, 0));
// Added after Reset, which clears every sceneLoaded handler.
SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine($"Scene loaded: \"{scene.name}\" ({mode})");
Console.WriteLine($"Day {dataTransfer.GetDay()}, \"{dataTransfer.GetMissionChosenName()}\" chosen, scene \"{SceneManager.GetActiveScene().name}\"");

string sizes = string.Empty;
// At most 500 frames, 10 s of game time, while Player 1 is still off. Distinct below keeps each
// pixel size once, in the order first seen.
for (int frame = 0; frame < 500 && !gameMaster.player1.activeSelf; frame++)
{
    Host.Step();
    sizes += gameMaster.pixelate.pixelSizeX + " ";
}
Console.WriteLine("Intro, pixel size: " + string.Join(" ", sizes.Split(' ', StringSplitOptions.RemoveEmptyEntries).Distinct()));
Console.WriteLine($"Nodes counted: {gameMaster.nodeCount}");

PlayerScript player = gameMaster.player1.GetComponent<PlayerScript>();
// No frame limit: this waits for as long as PlayerScript stays inactive.
while (!player.active)
{
    Host.Step();
}
Console.WriteLine($"Player 1 appears: hp {player.getHp()}, at {player.transform.position}");

Input.SetAxis("Player 1 KHorizontal", 1);
// 25 frames of 0.02 s make the 0.5 s reported below.
Host.Step(25);
Input.SetAxis("Player 1 KHorizontal", 0);
Host.Step();
Console.WriteLine($"Player 1 moved right for 0.5 s: at {player.transform.position}");

Input.SetMouseButton(0, true);
// Up to 2000 frames, 40 s, aiming at the first node left. A hit shows as hp lower after the frame
// than before it.
for (int frame = 0; frame < 2000 && GameObject.FindGameObjectsWithTag("Node").Length > 0; frame++)
{
    GameObject[] nodes = GameObject.FindGameObjectsWithTag("Node");
    float[] before = nodes.Select(n => n.GetComponent<EnemiesScript>().hp).ToArray();
    Input.mousePosition = Build.ScreenPoint(nodes[0].transform.position);
    Host.Step();
    Build.DeliverHits("Node");
    for (int i = 0; i < nodes.Length; i++)
    {
        float hp = nodes[i].GetComponent<EnemiesScript>().hp;
        if (hp < before[i])
        {
            Console.WriteLine($"{nodes[i].name} hit: hp {hp}");
        }
    }
}
Input.SetMouseButton(0, false);
Host.Step();
Console.WriteLine($"Phase text: \"{gameMaster.phaseText.text.Replace("\n", " / ")}\"");

Input.SetKey(KeyCode.Escape, true);
sizes = string.Empty;
// GetSceneByName gives null until a scene of that name is loaded.
for (int frame = 0; frame < 500 && SceneManager.GetSceneByName("Computer_Menu_Scene") == null; frame++)
{
    Host.Step();
    sizes += gameMaster.pixelate.pixelSizeX + " ";
}
Console.WriteLine("Esc, pixel size: " + string.Join(" ", sizes.Split(' ', StringSplitOptions.RemoveEmptyEntries).Distinct()));
Console.WriteLine($"Active scene: \"{SceneManager.GetActiveScene().name}\"; the won mission is reported finished: {dataTransfer.GetFinishedMission()}");
