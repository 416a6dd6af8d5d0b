/*
 * Scales immediate-mode GUI so layouts are written against a fixed height of 640 units. Begin sets
 * GUI.matrix to a uniform scale of Screen.height / 640 and derives the logical width; a 1920x1280
 * screen gives scale 2 and a 960x640 area. End restores the saved matrix. A depth counter lets
 * calls nest, so only the outermost Begin/End pair changes the matrix.
 */
using UnityEngine;

public class GUIScale
{
  private static Matrix4x4 orginalMatrix;
  private static int semanticHeight = 640;
  private static float scale = 1f;
  private static Vector3 scaleVector = new Vector3(1f, 1f, 1f);
  private static int scaledWidth = 0;
  private static int scaledHeight = 0;

  private static int depth = 0;

  public static void Begin()
  {
    if (depth++ > 0) return;
    scale = (float)Screen.height / (float)semanticHeight;
    scaleVector.x = scale;
    scaleVector.y = scale;
    orginalMatrix = GUI.matrix;
    GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scaleVector);
    scaledWidth = (int)((float)Screen.width / scale);
    scaledHeight = (int)((float)Screen.height / scale);
  }

  public static void End()
  {
    if (depth > 1)
    {
      --depth;
      return;
    }
    if (depth == 1) depth = 0;
    else return;
    GUI.matrix = orginalMatrix;
    scale = 1f;
    scaledWidth = Screen.width;
    scaledHeight = Screen.height;
  }

  public static float Scale
  {
    get
    {
      return scale;
    }
  }

  public static int width
  {
    get
    {
      return scaledWidth > 0 ? scaledWidth : Screen.width;
    }
  }

  public static int height
  {
    get
    {
      return scaledHeight > 0 ? scaledHeight : Screen.height;
    }
  }
}
