/*
 * Dialog type with no behaviour beyond CommonDialog.
 */
using UnityEngine;

public class GameOverAnime : CommonDialog {
}
