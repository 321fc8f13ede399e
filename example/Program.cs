// The engine's part: puts Core on a GameObject and runs frames until Enter is pressed or the input ends.
using System;
using System.Threading;
using System.Threading.Tasks;
using Clicker;
using UnityEngine;

new GameObject("Core").AddComponent<Core>();
Task input = Task.Run(() => Console.ReadLine());
do
{
    Application.RunFrame();
    Thread.Sleep(16);
} while (!input.IsCompleted);
Application.Quit();
