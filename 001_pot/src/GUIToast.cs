/*
 * Queues short messages and draws them one at a time near the bottom of the screen from inside an
 * OnGUI call. Each message stays up for 2000 ms of real time measured by a Stopwatch, so it still
 * expires while Time.timeScale is 0. A 100 ms blank gap follows before the next message is taken.
 * While nothing is queued or timing, OnEmpty is raised on each Layout pass.
 */
using UnityEngine;
using System.Diagnostics;
using System.Collections.Generic;

public class GUIToast
{
  public delegate void EmptyHandler();

  private static List<string> queue = new List<string>();
  private static bool showing = false;
  private static string message = string.Empty;
  private static Stopwatch stopwatch = new Stopwatch();
  public static event EmptyHandler OnEmpty;

  public static bool Empty
  {
    get
    {
      return !showing && queue.Count == 0;
    }
  }

  public static void Add(string message)
  {
    queue.Add(message);
  }

  public static void Toast()
  {
    // State changes only on Layout; other events reuse showing, so GUILayout sees the same
    // controls in Layout and in the following Repaint.
    if (Event.current.type == EventType.Layout)
    {
      if (stopwatch.IsRunning)
      {
        if (stopwatch.ElapsedMilliseconds < 2000)
        {
          showing = true;
          Draw();
        }
        else if (stopwatch.ElapsedMilliseconds < 2100)
        {
          showing = false;
        }
        else
        {
          showing = false;
          stopwatch.Stop();
        }
      }
      else
      {
        if (queue.Count > 0)
        {
          message = queue[0];
          queue.RemoveAt(0);
          stopwatch.Reset();
          stopwatch.Start();
          showing = true;
          Draw();
        }
        else
        {
          if (OnEmpty != null)
            OnEmpty();
        }
      }
    }
    else
    {
      if (showing)
        Draw();
    }
  }

  private static void Draw()
  {
    GUIScale.Begin();
    GUILayout.BeginArea(new Rect(0, GUIScale.height * 4 / 5, GUIScale.width, GUIScale.height));
    GUILayout.BeginHorizontal();
    GUILayout.FlexibleSpace();
    GUIStyle style = new GUIStyle(GUI.skin.textArea);
    style.padding.left = 10;
    style.padding.right = 10;
    style.alignment = TextAnchor.MiddleCenter;
    style.wordWrap = false;
    // Width is measured unwrapped, then wrapping is turned on and the label is capped at the
    // screen width, so long messages break into lines.
    float width = style.CalcSize(new GUIContent(message)).x;
    style.wordWrap = true;
    GUILayout.Label(message, style, GUILayout.Width(Mathf.Min((float)width, (float)GUIScale.width)));
    GUILayout.FlexibleSpace();
    GUILayout.EndHorizontal();
    GUILayout.EndArea();
    GUIScale.End();
  }
}
