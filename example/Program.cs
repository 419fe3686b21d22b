using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game under the engine stand-in: builds the play scene, holds Space and forward (W),
/// and prints the chicken's position, the score and the cookies each second.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "chicken-example")).FullName;
        chickenmove chicken = PlayScene.Build();
        Host.Hold(KeyCode.Space);
        Host.Hold(KeyCode.W);
        for (int second = 1; second <= 10; second++)
        {
            Host.Run(1);
            Console.WriteLine($"{second} s: chicken at {chicken.transform.position}, score {scoreCounter.currentScore}, cookies {gameControllerScript.Money}");
        }
    }
}
