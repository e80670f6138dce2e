/*
 * Drives the game from standard input: it opens the saved preferences, registers and loads the
 * first scene through Host, advances one second, then carries out one command per line until input
 * ends or quit is given. A command advances time through Host.Run, calls a public method on a
 * script on screen by reflection (click), fakes pointer input on the plane at a parking place
 * (drag, tap), broadcasts a lifecycle message to every scene object, or prints the current state.
 * Drag and tap set Input.mousePosition to a world position before sending mouse messages to the
 * plane's object, so the plane's scripts see the pointer at that spot.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The start: does the host's part, as the Unity player would. It loads the game's first scene,
/// runs the frames and turns each typed command into a button press, a drag, a tap or time.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Open("playerprefs.json");
        // Advances one second before the first command, as the command wait 1 would.
        Host.Run(1);
        string line;
        // Each line is carried out before the next is read, for example "click ShopDialog BuyPlane
        // 3". The loop ends at end of input, or when Command returns false for quit.
        while ((line = Console.ReadLine()) != null && Command(line))
        {
        }
        // Closing the input closes the game.
        if (line == null)
            Command("quit");
    }

    public static void Open(string prefsFile)
    {
        PlayerPrefs.Open(prefsFile);
        // Registering comes first so that the Loading builder is already stored under the name
        // that Host.Load is given next.
        Scenes.Register();
        Host.Load("Loading");
    }

    // Carries out one command; false once the game has quit.
    public static bool Command(string line)
    {
        // RemoveEmptyEntries lets extra spaces pass: "  wait   2" gives the words wait and 2. A
        // blank line gives no words, which the empty case ignores.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds;
        switch (words.Length == 0 ? "" : words[0])
        {
            case "":
                break;
            case "click":
                Click(words);
                break;
            case "drag":
                Drag(words);
                break;
            case "tap":
                Tap(words);
                break;
            case "wait":
                // The number is read in the invariant culture, so "wait 0.5" runs half a second in
                // any locale. "wait" alone or "wait 0,5" only prints the usage.
                if (words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    Host.Run(seconds);
                else
                    Console.WriteLine("wait takes seconds: " + line);
                break;
            case "pause":
            case "resume":
                // pause sends true and resume sends false to every OnApplicationPause, the hook
                // that BaseController declares.
                Broadcast("OnApplicationPause", words[0] == "pause");
                break;
            case "quit":
                // Every object receives OnApplicationQuit with no value before false stops the
                // read loop.
                Broadcast("OnApplicationQuit", null);
                return false;
            case "state":
                State();
                break;
            default:
                Console.WriteLine("no such command: " + line);
                break;
        }
        return true;
    }

    /// <summary>
    /// Needs a type name and a method name. "click ShopDialog BuyPlane 3" finds the first active
    /// object carrying ShopDialog and takes its public BuyPlane. It checks that one parameter
    /// matches the one extra word, parses 3 and calls BuyPlane(3). A closed dialog is inactive, so
    /// FindObjectOfType passes over it and the click is reported as no such button.
    /// </summary>
    static void Click(string[] words)
    {
        // Types are looked up by full name, and only in the assembly that holds HomeController.
        Type type = words.Length < 3 ? null : typeof(HomeController).Assembly.GetType(words[1]);
        Object target = type == null ? null : Object.FindObjectOfType(type);
        MethodInfo method = target == null ? null : type.GetMethod(words[2]);
        int value = 0;
        // The number of words after the method name must equal the method's parameter count; a
        // method without parameters is called with none.
        if (method == null || method.GetParameters().Length != words.Length - 3
            || words.Length > 3 && !int.TryParse(words[3], out value))
        {
            Console.WriteLine("no such button on screen: " + string.Join(" ", words));
            return;
        }
        // DoNotWrapExceptions makes an exception thrown by the method surface as itself, not
        // wrapped in a TargetInvocationException.
        method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, words.Length > 3 ? new object[] { value } : null, null);
    }

    /// <summary>
    /// Usage is drag, then the source place index, then a place index, slot or bin. "drag 0 slot"
    /// puts the pointer at the runway and sends the drag and release messages to the plane parked
    /// at place 0.
    /// </summary>
    static void Drag(string[] words)
    {
        Plane plane = PlaneOn(words);
        if (plane == null)
            return;
        HomeController home = HomeController.instance;
        // The words slot and bin fail the number parse in Place, so they can only name the runway
        // and the bin, never a parking place.
        string target = words.Length > 2 ? words[2] : "";
        ParkingPlace place = Place(target);
        Transform to = target == "slot" ? home.slotManager.transform : target == "bin" ? home.deleteBin.transform : place == null ? null : place.transform;
        if (to == null)
        {
            Console.WriteLine("no such place, slot or bin: " + target);
            return;
        }
        // The pointer is set first so that both messages find it at the target. The drag comes
        // before the release, as in a real drag.
        Input.mousePosition = to.position;
        plane.gameObject.SendMessage("OnMouseDrag");
        plane.gameObject.SendMessage("OnMouseUp");
    }

    /// <summary>
    /// A tap is a release at the plane's own position with no drag before it. For example, "tap 2"
    /// taps the plane at place 2.
    /// </summary>
    static void Tap(string[] words)
    {
        Plane plane = PlaneOn(words);
        if (plane == null)
            return;
        Input.mousePosition = plane.transform.position;
        plane.gameObject.SendMessage("OnMouseUp");
    }

    /// <summary>
    /// Returns the plane at the place named by words[1], or null after printing why; drag and tap
    /// both stop on null.
    /// </summary>
    static Plane PlaneOn(string[] words)
    {
        ParkingPlace place = words.Length > 1 ? Place(words[1]) : null;
        Plane plane = place == null ? null : place.GetPlane();
        if (plane == null)
            Console.WriteLine("no plane on place " + (words.Length > 1 ? words[1] : ""));
        return plane;
    }

    /// <summary>
    /// A word that is not a number, or an index outside the list of places, gives null.
    /// </summary>
    static ParkingPlace Place(string word)
    {
        int index;
        return int.TryParse(word, out index) ? HomeController.instance.parkingManager.GetPlace(index) : null;
    }

    static void Broadcast(string message, object value)
    {
        // Iterates a copy, because a receiver that creates objects would change Host.objects
        // during the loop and end it with an exception.
        foreach (GameObject go in Host.objects.ToArray())
            go.SendMessage(message, value);
    }

    /// <summary>
    /// Prints both balances, then one line per parking place, such as "place 3: level 2 flying",
    /// "box" or "empty". Next come the runway's count and earning, then the name and text of every
    /// active Text, which covers the labels, dialogs and guides on screen.
    /// </summary>
    static void State()
    {
        Console.WriteLine("coins: " + CurrencyController.GetBalance(CurrencyController.CurrencyType.Coin));
        Console.WriteLine("rubies: " + CurrencyController.GetBalance(CurrencyController.CurrencyType.Ruby));
        HomeController home = HomeController.instance;
        for (int i = 0; i < home.parkingManager.places.Count; i++)
        {
            ParkingPlace place = home.parkingManager.places[i];
            Plane plane = place.GetPlane();
            // A plane is checked before a box, so a place holding both shows only the plane.
            string parked = plane != null ? "level " + plane.level + (plane.flying ? " flying" : "") : place.GetBox() != null ? "box" : "empty";
            Console.WriteLine("place " + i + ": " + parked);
        }
        RunSlotManager slots = home.slotManager;
        Console.WriteLine("slots: " + slots.runningPlanes + " of " + slots.numOfSlots + ", " + slots.EarningPerSec + " per second");
        foreach (GameObject go in Host.objects)
        {
            Text text = go.activeInHierarchy ? go.GetComponent<Text>() : null;
            if (text != null)
                Console.WriteLine(go.name + ": " + text.text);
        }
    }
}
