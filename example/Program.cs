using System;
using UnityEngine;

/// <summary>
/// The start: builds the scene, calls Start, then repeats: run frames until nothing waits on time,
/// print the screen, read one line and click the button that it names or shows. "key A" presses A
/// for one frame; end of input ends the run.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Scene scene = new Scene();
        scene.start();
        while (true)
        {
            Console.Write(scene.screen());
            string line = Console.ReadLine();
            if (line == null)
            {
                break;
            }
            line = line.Trim();
            if (line.StartsWith("key ") && Enum.TryParse(line.Substring(4).Trim(), out KeyCode key))
            {
                Input.pressed = key;
                scene.frames();
            }
            else if (!scene.click(line))
            {
                Console.WriteLine("没有这个按钮: " + line);
            }
        }
    }
}
