/// <summary>
/// The select box of the friend list: the matching list's select box (MatchingSelectBox), which
/// the list's rows carry.
/// </summary>
public class FriendSelectBox : MatchingSelectBox
{
}
