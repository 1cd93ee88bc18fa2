// A stand-in for the analytics service, which can't be had here: it writes each event to the
// console and sends nothing.
using System;

public class Analytics {
    public static void LogEvent(string name) {
        Console.WriteLine("Analytics: " + name);
    }

    public static void LogEvent(string name, string param, double value) {
        Console.WriteLine("Analytics: " + name + " " + param + "=" + value);
    }
}
