/*
 * Debug map scene that uses ui_event_list behaviour without adding members.
 */
using UnityEngine;
using pot;


public class dbg_all_map : ui_event_list {

};
