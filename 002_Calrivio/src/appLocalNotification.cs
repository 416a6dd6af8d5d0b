/*
 * Declares static register, unregister, set and cancelAll methods with empty bodies, so calls have
 * no effect.
 */
using UnityEngine;

public class appLocalNotification {
    public static void register() { }
    public static void unregister() { }
    public static void set(System.DateTime date, string text) { }
    public static void cancelAll() { }
}
