/*
 * Static helpers for a Unity game: OS-dependent paths and names, Bezier and triangle math, random
 * keys and weighted picks, hex colours, quad meshes, bit tests, a grid spiral, string encryption,
 * logging and timing. Several nested types keep state across calls in static fields. Log keeps one
 * lazily opened append-mode file. Trace and CodeHelp.Stats keep per-depth or per-method
 * stopwatches, and Timer shares a single stopwatch. Trace.Output sends enabled, unsuppressed
 * enter/exit events through WriteOut to the console or into Log.Write, and Log.Write also forwards
 * each line to the GUI error list. GetOStype's codes drive GetPathSepOS, GetProductName and
 * GetAbsolutePathOS, so an unmapped platform leaves the path helpers returning empty strings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Utils {
    /// <summary>
    /// Single-entry cache for GetGameObjectPath: the instance ID of the last object resolved,
    /// paired with the path stored in GetGameObjectPath_goPath.
    /// </summary>
    private static int GetGameObjectPath_goID;
    private static string GetGameObjectPath_goPath;
    /// <summary>
    /// % keeps the sign of value, so a negative odd number gives -1 and still compares unequal to
    /// 0; e.g. -3 gives false and -4 gives true.
    /// </summary>
    public static bool IsEven(int value) {
        return (value % 2) == 0;
    }

    public static string GetGameObjectPath(GameObject obj) // gets the complete path of an object
    {
        // A repeat call for the same object returns the stored string without walking the
        // hierarchy, so the result reflects names and parents as they were when the path was first
        // built.
        if (obj.GetInstanceID() == GetGameObjectPath_goID) {
            return GetGameObjectPath_goPath;
        }
        // The ID is read before the loop because obj is reassigned to each ancestor while
        // climbing.
        int goID = obj.GetInstanceID();
        string path = "/" + obj.name;
        // Prepends each ancestor's name until the root is reached; for an object named Child under
        // Root this yields "/Root/Child".
        while (obj.transform.parent != null) {
            obj = obj.transform.parent.gameObject;
            path = "/" + obj.name + path;
        }
        GetGameObjectPath_goID = goID;
        GetGameObjectPath_goPath = path;
        return path;
    }

    /// <summary>
    /// Picks a uniform point in the parallelogram spanned from tp0 by u and v. The diagonal tp0–tp2
    /// splits that parallelogram into the given triangle and its mirror image, and points landing
    /// in the mirror are folded back.
    /// </summary>
    public static Vector2 GetRandomPointInTriangle(Vector2 tp0, Vector2 tp1, Vector2 tp2) {
        // https://math.stackexchange.com/questions/4724781/generating-a-uniformly-distributed-random-point-in-a-triangle
        Vector2 u = tp1 - tp0;
        // v runs from tp1 to tp2, so tp0 + u + v reaches tp2 and the fourth parallelogram corner
        // is tp0 + v.
        Vector2 v = tp2 - tp1;
        Vector2 w = tp2 - tp0;
        Vector2 thePoint = tp0 + UnityEngine.Random.Range(0f, 1f) * u + UnityEngine.Random.Range(0f, 1f) * v;
        // Barycentric weights of the sampled point relative to tp0, tp1 and tp2; any negative
        // weight means it landed in the mirror half.
        float denom = (tp1.y - tp2.y) * (tp0.x - tp2.x) + (tp2.x - tp1.x) * (tp0.y - tp2.y);
        float alpha = ((tp1.y - tp2.y) * (thePoint.x - tp2.x) + (tp2.x - tp1.x) * (thePoint.y - tp2.y)) / denom;
        float beta = ((tp2.y - tp0.y) * (thePoint.x - tp2.x) + (tp0.x - tp2.x) * (thePoint.y - tp2.y)) / denom;
        float gamma = 1f - alpha - beta;

        // Reflects the point through the midpoint M of tp0 and tp2 (p becomes 2M - p), which maps
        // the mirror half exactly onto the triangle. E.g. tp0=(0,0), tp1=(1,0), tp2=(1,1) with
        // draws 0.2 and 0.8 give (0.2,0.8); beta is -0.6, so the point becomes (0.8,0.2).
        if (alpha < 0 || beta < 0 || gamma < 0) {
            Vector2 rp = tp0 + w / 2 - thePoint;
            thePoint += 2f * rp;
        }
        return thePoint;
    }

    /// <summary>
    /// Matches arg against each command-line token after trimming and lowercasing the token, either
    /// as is or with a '-' prefixed. arg itself is not lowercased, so it must be passed in lower
    /// case. E.g. "-windowed" matches tokens "-Windowed" and "windowed". args[0], the executable
    /// path, is checked too.
    /// </summary>
    public static bool ChkCommandLineArg(string arg) {
        bool isSet = false;

        string[] args = System.Environment.GetCommandLineArgs();

        for (int i = 0; i < args.Length; i++) {
            if (args[i].Trim().ToLower() == arg || "-" + args[i].Trim().ToLower() == arg) {
                isSet = true;
                break;
            }
        }

        return isSet;
    }

    /// <summary>
    /// Needs a current EventSystem; raycasts at the mouse position through every registered
    /// raycaster.
    /// </summary>
    public static GameObject GetObjectUnderCursor() {
        var pointerData = new PointerEventData(EventSystem.current) {
            position = Input.mousePosition
        };

        var results = new List<RaycastResult>();

        EventSystem.current.RaycastAll(pointerData, results);

        // RaycastAll sorts its hits, so index 0 is the frontmost object; null when nothing is hit.
        if (results.Count > 0) {
            return results[0].gameObject;
        }
        return null;
    }

    /// <summary>
    /// Maps GetOStype codes to a separator; an unmapped platform (-1) matches no case and returns
    /// the empty string.
    /// </summary>
    public static string GetPathSepOS() // returns a paths separation OS
    {
        string gamePath = "";

        switch (GetOStype()) {
            case 0:
                gamePath = "\\";
                break;
            case 1:
                gamePath = "/";
                break;
            case 2:
                gamePath = "/";
                break;
        }

        return gamePath;
    }

    public static int GetOStype() // returns os type as int for OS dependent code
    {
        // -1 stays for any platform not listed, and the switches in GetPathSepOS, GetProductName
        // and GetAbsolutePathOS have no case for it.
        int ostype = -1;

        switch (Application.platform) {
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                ostype = 0; //Windows
                break;
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
                ostype = 2; //Mac
                break;
            case RuntimePlatform.LinuxPlayer:
            case RuntimePlatform.LinuxEditor:
                ostype = 1; //Linux
                break;
        }
        return ostype;
    }

    /// <summary>
    /// Adds "_DEMO" when the demo flag is on, then swaps spaces for hyphens on Linux and Mac. E.g.
    /// "My Game" in a demo build gives "My-Game_DEMO" on Linux and "My Game_DEMO" on Windows.
    /// </summary>
    public static string GetProductName() {
        string productName = Application.productName;
        // failsafe
        if (Consts.ENV_DEMO == true) {
            productName = productName + "_DEMO";
        }
        switch (GetOStype()) {
            case 1:
                productName = productName.Replace(' ', '-');
                break;
            case 2:
                productName = productName.Replace(' ', '-');
                break;
            case 0:
                break;
        }
        return productName;
    }

    /// <summary>
    /// Roots relPath under a per-OS user folder. Windows uses Documents\My Games, Linux the
    /// LocalApplicationData folder, and Mac the MyDocuments folder followed by Library/Application
    /// Support. relPath is appended as given, so any separators inside it are the caller's; an
    /// unmapped platform returns the empty string.
    /// </summary>
    public static string GetAbsolutePathOS(string relPath) // returns a absolute path OS dependent (try to avoid but if needed use this)
    {
        string gamePath = "";

        switch (GetOStype()) {
            case 0:
                gamePath = System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + GetPathSepOS() + "My Games" + GetPathSepOS() + relPath;
                break;
            case 1:
                gamePath = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + GetPathSepOS() + relPath;
                break;
            case 2:
                gamePath = System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + GetPathSepOS() + "Library" + GetPathSepOS() + "Application Support" + GetPathSepOS() + relPath;
                break;
        }
        return gamePath;
    }

    /// <summary>
    /// Quadratic Bezier in Bernstein form: t=0 gives startPosition, t=1 gives endPosition, and
    /// t=0.5 gives 0.25·start + 0.5·control + 0.25·end. t is not clamped, so values outside 0..1
    /// extrapolate.
    /// </summary>
    public static Vector3 CalculateBezierPoint(float t, Vector3 startPosition, Vector3 endPosition, Vector3 controlPoint) {
        float oneMinusT = 1f - t;
        return oneMinusT * oneMinusT * startPosition + 2f * oneMinusT * t * controlPoint + t * t * endPosition;
    }

    /// <summary>
    /// Cubic Bezier expanded into a power series in t. The coefficients are arranged so that t=0
    /// yields p0 and t=1 yields p3, with p1 and p2 acting as control points.
    /// </summary>
    public static Vector3 CubeBezier3(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) {
        return
            (-p0 + 3 * (p1 - p2) + p3) * t * t * t
            + (3 * (p0 + p2) - 6 * p1) * t * t
            + 3 * (p1 - p0) * t
            + p0;
    }

    /// <summary>
    /// The same cubic as CubeBezier3, but for scalars and in Bernstein form; e.g. t=0.5 with
    /// 0,0,1,1 gives 0.125·0 + 0.375·0 + 0.375·1 + 0.125·1 = 0.5.
    /// </summary>
    public static float CalcBezierFloat(float t, float f0, float f1, float f2, float f3) {
        float u = 1 - t;
        float tt = t * t;
        float uu = u * u;
        float uuu = uu * u;
        float ttt = tt * t;

        float f = uuu * f0;
        f += 3 * uu * t * f1;
        f += 3 * u * tt * f2;
        f += ttt * f3;

        return f;
    }

    /// <summary>
    /// Builds a 40-character string from 36 upper-case letters and digits. The int overload of
    /// Random.Range excludes its upper bound, so indexes run 0..35. Draws come from Unity's shared
    /// random state, so seeding UnityEngine.Random elsewhere makes the keys repeatable.
    /// </summary>
    public static string GetNewKey() {
        string returnKey = "";
        string allowedChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        for (int i = 0; i < 40; i++) {
            returnKey += allowedChars.Substring(UnityEngine.Random.Range(0, allowedChars.Length), 1);
        }
        return returnKey;
    }

    /// <summary>
    /// Uses an IMGUI TextEditor as a carrier: selecting all and copying places the text on the
    /// system clipboard.
    /// </summary>
    public static void CopyTextToClipBoard(string text) {
        TextEditor te = new TextEditor {
            text = text
        };
        te.SelectAll();
        te.Copy();
    }
    /// <summary>
    /// Integer 2D coordinate that converts implicitly to and from Vector2, and from Vector3 with z
    /// dropped. Float components are truncated toward zero, e.g. (1.9, -1.9) becomes (1, -1).
    /// </summary>
    public struct IntVector2 {
        private int _x;
        private int _y;
        public IntVector2(int x, int y) {
            _x = x;
            _y = y;
        }
        public IntVector2(Vector2 v2) {
            _x = (int)v2.x;
            _y = (int)v2.y;
        }
        public IntVector2(Vector3 v3) {
            _x = (int)v3.x;
            _y = (int)v3.y;
        }

        /// <summary>
        /// Marks the value as unset. IsSet only looks at _x, so any vector with X == -1 counts as
        /// unset, while a default-constructed (0,0) counts as set.
        /// </summary>
        public void Reset() {
            _x = -1;
            _y = -1;
        }

        public int X {
            get {
                return (_x);
            }
            set {
                _x = value;
            }
        }

        public int Y {
            get {
                return (_y);
            }
            set {
                _y = value;
            }
        }

        public bool IsSet {
            get {
                if (_x == -1) {
                    return (false);
                }
                return (true);
            }
        }


        public static implicit operator Vector2(IntVector2 iv2) {
            return new Vector2(iv2._x, iv2._y);
        }
        public static implicit operator IntVector2(Vector2 v2) {
            return new IntVector2(v2);
        }

        public static implicit operator IntVector2(Vector3 v3) {
            return new IntVector2(v3);
        }

        /// <summary>
        /// Compares component-wise after unboxing; the cast throws for anything that is not a boxed
        /// IntVector2, including null.
        /// </summary>
        public override bool Equals(System.Object a)
        {
            IntVector2 b = (IntVector2)a;
            if (b._x == _x && b._y == _y) {
                return true;
            }
            return false;
        }

        public override int GetHashCode() {
            return 0; // always return 0 so just basically comaparison method is used
        }


        public static bool operator ==(IntVector2 a, IntVector2 b)
        {
            if (a._x == b._x && a._y == b._y) {
                return true;
            }
            return false;
        }

        public static bool operator !=(IntVector2 a, IntVector2 b)
        {
            if (!(a._x == b._x && a._y == b._y)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The Vector2 is truncated before comparing, so IntVector2(1,2) == Vector2(1.7, 2.2) is
        /// true.
        /// </summary>
        public static bool operator ==(IntVector2 a, Vector2 b)
        {
            if (a._x == (int)b.x && a._y == (int)b.y) {
                return true;
            }
            return false;
        }

        public static bool operator !=(IntVector2 a, Vector2 b)
        {
            if (!(a._x == (int)b.x && a._y == (int)b.y)) {
                return true;
            }
            return false;
        }

        public static IntVector2 operator +(IntVector2 a, IntVector2 b)
        {
            return new IntVector2(a._x + b._x, a._y + b._y);
        }

        /// <summary>
        /// Truncates b per component before adding: (3,3) + (1.9, -0.5) gives (4,3).
        /// </summary>
        public static IntVector2 operator +(IntVector2 a, Vector2 b)
        {
            return new IntVector2(a._x + (int)b.x, a._y + (int)b.y);
        }

        public static IntVector2 operator -(IntVector2 a, IntVector2 b)
        {
            return new IntVector2(a._x - b._x, a._y - b._y);
        }

        public static IntVector2 operator -(IntVector2 a, Vector2 b)
        {
            return new IntVector2(a._x - (int)b.x, a._y - (int)b.y);
        }

        public static IntVector2 operator *(IntVector2 a, int b)
        {
            return new IntVector2(a._x * b, a._y * b);
        }
    }

    /// <summary>
    /// Indented enter/exit call tracer. Callers report entry with type 0 and exit with another
    /// type, while static fields track nesting depth, per-depth timers and a chain of suppressed
    /// method names.
    /// </summary>
    public class Trace {
        /// <summary>
        /// One stopwatch per nesting level, indexed by indent / 2; the static constructor fills all
        /// 50 before first use.
        /// </summary>
        static System.Diagnostics.Stopwatch[] myTimer = new System.Diagnostics.Stopwatch[50];
        private static int indent = 0;
        /// <summary>
        /// Comma-separated chain of file.method entries for calls whose output is suppressed.
        /// Enters append, exits pop the last entry, and the chain is printed on each ENTER line as
        /// context.
        /// </summary>
        private static string prevMethod = "";
        /// <summary>
        /// Set while inside a method of the two excluded files, so every trace call made from there
        /// is dropped until that method's exit arrives.
        /// </summary>
        private static bool blockRecur = false;
        /// <summary>
        /// When false and a world is loaded (CurrWorldID != -1), tracing is switched off; it must
        /// be true to trace while in a world.
        /// </summary>
        public static bool InWorld = false;
               
        static Trace() {
            for (int i = 0; i < myTimer.Length; i++) {
                myTimer[i] = new System.Diagnostics.Stopwatch();
            }
        }

        /// <summary>
        /// Sends a trace line either to the process console with a TRACE| prefix and UTC timestamp,
        /// or into Log.Write, which also writes the log file and the GUI error list.
        /// </summary>
        public static void WriteOut(string text) {
            if (DataStoreGeneral.TraceInc.WriteToDebug == true) {
                System.Console.WriteLine("TRACE|" + DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fffffff") + "|" + text);
            } else {
                Log.Write(text);
            }
        }

        /// <summary>
        /// type 0 marks a method entry, 99 passes text straight to Log.Write, and any other value
        /// is an exit and is printed in the EXIT line. text is the method name, matched against the
        /// suppression lists below.
        /// </summary>
        public static void Output(int type, string text, string file, string objectName, object[] theParams) {
            if (file == "ColliderGen.cs" || file == "RayCastCatcher.cs") // cause floats can cause stack overflow
            {
                // For these files, entry and exit only toggle blockRecur; nothing is printed.
                if (type == 0) {
                    // block trace this method exit
                    blockRecur = true;
                    return;
                }
                // exit cancel our block
                blockRecur = false;
                return;
            }
            // are we blocking trace on this operation
            if (blockRecur == true) {
                return;
            }
            // need to have these here so its not run for each frame
            if ((DataStoreGeneral.TraceInc.Trace != true) || ((InWorld != true) && (Globals.DataStoreGeneral != null) && (Globals.DataStoreGeneral.CurrWorldID != -1))) {
                // Clearing the chain means that suppressed-call context never carries over from a
                // period when tracing was off.
                prevMethod = "";
                return;
            }
            if (type == 99) {
                Log.Write(text);
                return;
            }
            // only trace whats important if we dont trace these categories
            bool blockOutput = false;
            // Names in this first list are always suppressed. The nested list applies only when
            // TraceInc.Mass is false, and the input checks only when TraceInc.Input is false.
            switch (text) {
                case "CalcSpriteX":
                case "CalcSpriteY":
                case "EnemyCenter":
                case "EnemyCenterX":
                case "EnemyCenterY":
                case "EnemyColliderIntLeft":
                case "EnemyColliderIntRight":
                case "EnemyColliderIntTop":
                case "EnemyColliderIntBottom":
                case "EnemyColliderFloatTop":
                case "EnemyColliderFloatBottom":
                case "EnemyColliderFloatLeft":
                case "EnemyColliderFloatRight":
                case "ConvertFloat":
                case "AddField2":
                case "AddField":
                case "AddOrReUseT":
                case "AddOrReUseV":
                case "AddOrReUseU":
                case "SetCursorType":
                case "TrySpawn":
                case "UpdateUV":
                case "UpdateUVs":
                case "HandleOnPlayModeChanged":
                case "TableWriteData":
                case "FadeCO":
                case "FadeOutCO":
                case "Update":
                case "LateUpdate":
                case "PlaySoundFadeInCO":
                case "FixedUpdate":
                case "UpdatePlayerPos":
                case "UpdatePos":
                    blockOutput = true;
                    break;
                default:
                    if (DataStoreGeneral.TraceInc.Mass == false) {

                        switch (text) {
                            case "GetMiniMapColorIdx":
                            case "IsMiniMapPuzzleArea":
                            case "GetItem":
                            case "GetItemsCount":
                            case "IsFixture":
                            case "IsPuzzleArea":
                            case "OnTriggerStay2D":
                            case "SwapSprite":
                            case "KnockBack":
                            case "UpdateSeen":
                            case "FadeOut":
                            case "OnBecameVisible":
                            case "OnBecameInvisible":
                            case "TeleportToShipCO":
                            case "FreezeTeleporter":
                            case "IsVisible":
                            case "UpdateSprite":
                            case "UpgradeDeviceSpriteID":
                            case "UpgradeDeviceSpriteSpeed":
                            case "UpdateSeenBlocks":
                                blockOutput = true;
                                break;
                        }
                    }
                    break;
            }
            if (DataStoreGeneral.TraceInc.Input == false) {
                switch (text) {
                    case "InputCheck":
                    case "InputCheckDown":
                    case "InputCheckUp":
                        blockOutput = true;
                        break;
                }
            }
            // bailout if block output
            if (blockOutput == true) {
                // Suppressed calls still maintain prevMethod, so visible nested calls show which
                // hidden methods they run under. An exit pops whatever was pushed last, so enters
                // and exits must pair up.
                if (type == 0) {
                    if (prevMethod != "") {
                        prevMethod += ",";
                    }
                    prevMethod += file + "." + text;
                } else {
                    // its an exit so removed the last item
                    int len = prevMethod.LastIndexOf(',');
                    if (len == -1) {
                        prevMethod = "";
                    } else {
                        prevMethod = prevMethod.Substring(0, len);
                    }
                }
                return;
            }
            // stop double up printing cause update runs a lot
            if (prevMethod.Length > 7 && (prevMethod.Substring(prevMethod.Length - 7, 7) == ".Update")) {
                return;
            }
            string returnString = "";
            // Builds a comma list of parameter values; nulls print as null, and PointerEventData
            // is replaced by a short placeholder instead of its ToString.
            if (theParams != null) {
                for (int i = 0; i < theParams.Length; i++) {
                    if (returnString != "") {
                        returnString += ",";
                    }
                    if (theParams[i] == null) {
                        returnString += "null";
                    } else if (theParams[i].GetType() == typeof(PointerEventData)) {
                        returnString += "<PointerEventData>";
                    } else {
                        returnString += theParams[i].ToString();
                    }
                }
            }
            // On entry the timer for the current depth restarts before indent grows; on exit
            // indent shrinks first. This way an exit stops and reads the same timer its matching
            // entry started. Dashes equal indent, two per level, so a call two levels deep prints
            // "----|ENTER|...".
            if (type == 0) {
                myTimer[indent / 2].Reset();
                myTimer[indent / 2].Start();
                string indentText = "";
                if (indent > 0) {
                    indentText = new String('-', indent);
                }
                WriteOut(indentText + "|ENTER|" + text + "|" + returnString + "|" + file + "|" + objectName + "|" + prevMethod);
                indent += 2;
            } else {
                indent -= 2;
                // Clamped so that an unmatched exit cannot drive indent negative and index myTimer
                // below 0.
                if (indent < 0) {
                    indent = 0;
                }
                myTimer[indent / 2].Stop();
                string indentText = "";
                if (indent > 0) {
                    indentText = new String('-', indent);
                }
                WriteOut(indentText + "|EXIT|" + text + "|" + returnString + "|" + file + "|" + objectName + "|" + type + "|" + myTimer[indent / 2].ElapsedMilliseconds + "|" + myTimer[indent / 2].ElapsedTicks);
            }
        }
    }
    /// <summary>
    /// N0 rounds to a whole number and groups digits by the current culture, e.g. 1234567 gives
    /// "1,234,567" under an English culture. The float overload rounds 1234.6 to "1,235".
    /// </summary>
    public static string FormatNumber(int num) {
        return num.ToString("N0");
    }


    public static string FormatNumber(float num) {
        return num.ToString("N0");
    }

    /// <summary>
    /// Parses RRGGBB or RRGGBBAA hex without a leading '#', with alpha defaulting to 255. E.g.
    /// "FF8000" gives (255,128,0,255) and "FF800080" gives alpha 128. An empty string gives fully
    /// transparent black; non-hex characters make byte.Parse throw FormatException.
    /// </summary>
    public static Color32 HexToColor(string hex) {
        byte alpha = 255;
        if (hex == "") {
            return new Color32(0, 0, 0, 0);
        }
        if (hex.Length > 6) {
            alpha = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
        }
        return new Color32 {
            r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber),
            g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber),
            b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber),
            a = alpha
        };
    }

    /// <summary>
    /// Clears the Unity Editor console through reflection on the editor's LogEntries type, which
    /// only resolves where the UnityEditor assembly is loaded.
    /// </summary>
    public static void ClearLogConsole() {
        var type = System.Type.GetType("UnityEditor.LogEntries,UnityEditor.dll");

        var method = type.GetMethod("Clear", BindingFlags.Static | BindingFlags.Public);

        method.Invoke(null, null);
    }

    /// <summary>
    /// Unboxes to int, so value must hold a boxed int; any other boxed type, even a long or short,
    /// throws InvalidCastException.
    /// </summary>
    public static int NullIsZero(System.Object value) {
        if (value == null) {
            return 0;
        }
        return (int)value;
    }

    /// <summary>
    /// Builds one quad of x by y units with UVs covering the whole texture once. Centered, it spans
    /// -x/2..x/2 and -y/2..y/2. Otherwise it runs from (-0.5,-0.5) to (x-0.5, y-0.5), placing the
    /// origin at the middle of the first unit cell; e.g. x=3, y=2 spans (-0.5,-0.5) to (2.5,1.5).
    /// </summary>
    public static Mesh CreateQuadMesh(int x, int y, bool centralize) // if centralize is set the mesh wii be x/2 * y/2 to have the pivot in the center instead of bottom corner
    {
        Mesh mesh;
        if (centralize == true) {
            // Index order 0,1,3 and 3,1,2 winds clockwise when viewed from -z, which Unity treats
            // as the front face.
            mesh = new Mesh() {
                vertices = new Vector3[]
            {
                new Vector3(-0.5f * x, -0.5f * y, 0), // 0 bottom left
				new Vector3(-0.5f * x, 0.5f * y, 0), // 1 top left
				new Vector3(0.5f * x, 0.5f * y, 0), // 2 top right
				new Vector3(0.5f * x, -0.5f * y, 0), // 3 bottom right
			},

                uv = new Vector2[]
            {
                new Vector2 (0, 0),
                new Vector2 (0, 1),
                new Vector2(1, 1),
                new Vector2 (1, 0)
            },
                triangles = new int[]
            {
                // http://answers.unity3d.com/questions/317913/u-triangles-and-clockwisecounterclockwise.html
                0, 1, 3,
                3, 1, 2
            }
            };
        } else {
            mesh = new Mesh() {
                vertices = new Vector3[]
            {
                new Vector3(-0.5f, -0.5f, 0), // 0 bottom left
				new Vector3(-0.5f, y-0.5f, 0), // 1 top left
				new Vector3(x-0.5f, y-0.5f, 0), // 2 top right
				new Vector3(x-0.5f, -0.5f, 0), // 3 bottom right
			},

                uv = new Vector2[]
            {
                new Vector2 (0, 0),
                new Vector2 (0, 1),
                new Vector2(1, 1),
                new Vector2 (1, 0)
            },
                triangles = new int[]
            {
                // http://answers.unity3d.com/questions/317913/u-triangles-and-clockwisecounterclockwise.html
                0, 1, 3,
                3, 1, 2
            }
            };
        }
        // Normals and bounds are derived from the vertices just assigned, so lighting and culling
        // match the quad's actual size.
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();

        return mesh;
    }

    /// <summary>
    /// Weighted luminance with 0.21/0.72/0.07 summing to 1, so white stays white and pure red gives
    /// 0.21 grey. The three-argument Color constructor sets alpha to 1, so the original alpha is
    /// dropped.
    /// </summary>
    public static Color RGBtoGrey(Color origColor) {
        float newVal = origColor.r * 0.21f + origColor.g * 0.72f + origColor.b * 0.07f;
        return new Color(newVal, newVal, newVal);
    }

    /// <summary>
    /// Walks integer grid cells outward from the origin in a square spiral, one cell per Next call,
    /// counterclockwise. From (0,0) the sequence is (1,0), (1,1), (0,1), (-1,1), (-1,0), (-1,-1),
    /// (0,-1), (1,-1), (2,-1), (2,0), (2,1), (2,2), (1,2) and so on.
    /// </summary>
    public class Spiral
    {
        public int x, y;

        public void Next() {
            if (x == 0 && y == 0) {
                x = 1;
                return;
            }
            // When the test holds, the walk moves along y by the sign of x; otherwise it moves
            // along x against the sign of y. The half-unit offsets decide the corners, including
            // the outward step at the lower right, e.g. from (1,-1) to (2,-1).
            if (Mathf.Abs(x - 0.5f) > Mathf.Abs(y) && Mathf.Abs(x) > -y + 0.5f) {
                y += (int)Mathf.Sign(x);
            } else {
                x -= (int)Mathf.Sign(y);
            }
        }

        /// <summary>
        /// Returns the walk to the origin, so the next Next yields (1,0) again.
        /// </summary>
        public void Reset(){
            x = 0;
            y = 0;
        }
    }



    // 1 2 3 4 5 6 7 8
    public static bool IsBitSet(byte b, int pos) { // lowest byte first

        // pos 0 is the least significant bit; e.g. b = 5 (binary 101) gives true for pos 0 and 2
        // and false for pos 1.
        return (b & (1 << pos)) != 0;
    }

    /// <summary>
    /// Like IsBitSet, but a byte of 255 reports every bit as unset.
    /// </summary>
    public static bool IsBitSetNotNull(byte b, int pos) { // lowest byte first

        if ((b & (1 << pos)) != 0 && b != 255) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Weighted random generator. Gets a random index from
    /// an array based on the weight provided for each index.
    /// </summary>
    public class WeightedRandom {

        /// <summary>
        /// Sum of all usable weights, fixed at construction; -1 entries are excluded and 0 counts
        /// as 1.
        /// </summary>
        private int weightTotal;
        /// <summary>
        /// Held by reference; weightTotal is not recomputed if the list changes later.
        /// </summary>
        private List<int> myWeights;

        public WeightedRandom(List<int> _myWeights) {
            weightTotal = 0;
            myWeights = _myWeights;
            for (int i = 0; i < myWeights.Count; i++) {
                if (myWeights[i] != -1) {
                    weightTotal += myWeights[i] == 0 ? 1 : myWeights[i];
                }
            }
        }

        public int Count() {
            return myWeights.Count;
        }

        /// <summary>
        /// Draws an integer in 0..weightTotal-1 and walks the cumulative weights until the running
        /// sum exceeds it. E.g. weights [3,-1,0,2] total 6: draws 0-2 give index 0, 3 gives index
        /// 2, and 4-5 give index 3, so index 1 is never chosen. Returns -1 for an empty list or
        /// when every weight is -1.
        /// </summary>
        public int GetRandom() {
            var curSelection = 0;
            var randomRange = 0;
            var randomIndex = UnityEngine.Random.Range(0, weightTotal);
            bool isValid = false;

            if (myWeights.Count == 0) {
                return (-1);
            }

            for (curSelection = 0; curSelection < myWeights.Count; curSelection++) {
                if (myWeights[curSelection] != -1) {
                    isValid = true;
                    randomRange += myWeights[curSelection] == 0 ? 1 : myWeights[curSelection];
                }
                // A -1 entry leaves randomRange unchanged, so the break can only land on an index
                // that just added weight.
                if (randomRange > randomIndex)
                    break;
            }
            if (isValid == true) {
                return curSelection;
            }
            return (-1);
        }
    }

    /// <summary>
    /// Symmetric string encryption. Rijndael runs in CBC mode with a 256-bit key derived from the
    /// passphrase by PasswordDeriveBytes without salt and a fixed IV, and the ciphertext is carried
    /// as Base64. Decrypting needs the same passphrase.
    /// </summary>
    public static class EncryptClass {
        /// <summary>
        /// Its UTF-8 bytes serve as the IV and must come to exactly 16 bytes, matching Rijndael's
        /// default 128-bit block.
        /// </summary>
        private const string initVector = "YOUR_16_CHAR_IV!";
        // This constant is used to determine the keysize of the encryption algorithm
        private const int keysize = 256;

        public static string EncryptString(string plainText, string passPhrase) {
            byte[] initVectorBytes = Encoding.UTF8.GetBytes(initVector);
            byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, null);
            // keysize / 8 gives 32 bytes of derived key, used with the default 128-bit block.
            byte[] keyBytes = password.GetBytes(keysize / 8);
            var symmetricKey = new RijndaelManaged {
                Mode = CipherMode.CBC
            };
            var encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);
            var memoryStream = new MemoryStream();
            var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
            cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
            // FlushFinalBlock writes the last block with the default PKCS7 padding, so the
            // ciphertext is always a whole multiple of 16 bytes. Even empty input produces one
            // full padding block.
            cryptoStream.FlushFinalBlock();
            byte[] cipherTextBytes = memoryStream.ToArray();
            memoryStream.Close();
            cryptoStream.Close();
            return Convert.ToBase64String(cipherTextBytes);
        }

        public static string DecryptString(string cipherText, string passPhrase) {
            byte[] initVectorBytes = Encoding.UTF8.GetBytes(initVector);
            byte[] cipherTextBytes = Convert.FromBase64String(cipherText);
            // derived key
            PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, null);
            byte[] keyBytes = password.GetBytes(keysize / 8);
            var symmetricKey = new RijndaelManaged {
                Mode = CipherMode.CBC
            };
            var decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);
            var memoryStream = new MemoryStream(cipherTextBytes);
            var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
            // The ciphertext length bounds the plaintext because padding only adds bytes, and
            // decryptedByteCount trims the result to what Read returned. A wrong passphrase
            // usually fails the padding check and throws CryptographicException.
            byte[] plainTextBytes = new byte[cipherTextBytes.Length];
            int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
            memoryStream.Close();
            cryptoStream.Close();
            return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
        }
    }

    /// <summary>
    /// Append-mode error log. The file opens on the first write, is named from Consts.LOG_FILE_PRE
    /// plus the UTC date, and stays open until Close.
    /// </summary>
    public static class Log {
        /// <summary>
        /// Once Close clears this, every later Write and WriteNoDebug is ignored; nothing sets it
        /// back.
        /// </summary>
        static bool active = true;
        private static System.IO.StreamWriter logStream;
        static bool open = false;

        private static void OpenFile() {
            // The date is fixed when the file opens, so a session running past midnight UTC keeps
            // writing to the earlier day's file. The true argument appends to an existing file of
            // that name.
            logStream = new StreamWriter(Consts.LOG_FILE_PRE + "_" + DateTime.UtcNow.ToString("yyyy_MM_dd") + ".log", true);
        }

        public static void Close() {
            active = false;
            if (open) {
                logStream.Close();
            }
        }


        /// <summary>
        /// In the editor the line also goes to the Unity console. Every line is handed to
        /// GUIController.BadErrorAdd, written to the file tagged **ERROR**, and flushed immediately
        /// so the file is current after each call.
        /// </summary>
        public static void Write(string data) {
            if (!active) {
                return;
            }
            if (Application.isEditor) {
                UnityEngine.Debug.Log(DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fffffff") + "+" + UnityEngine.Time.frameCount + ":**ERROR**:" + data);
            }
            if (open == false) {
                OpenFile();
                open = true;
            }
            // Globals.GUIController must exist here, and this call runs before the file write.
            Globals.GUIController.BadErrorAdd(DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fffffff") + "|" + UnityEngine.Time.frameCount + "|**ERROR**|" + data);
            logStream.WriteLine(DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fffffff") + "|" + UnityEngine.Time.frameCount + "|**ERROR**|" + data);
            logStream.Flush();
        }


        /// <summary>
        /// File-only variant: no console or GUI output and no **ERROR** tag.
        /// </summary>
        public static void WriteNoDebug(string data) {
            if (!active) {
                return;
            }
            if (open == false) {
                OpenFile();
                open = true;
            }
            logStream.WriteLine(DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fffffff") + "|" + UnityEngine.Time.frameCount + "|" + data);
            logStream.Flush();
        }
    }

    public static class Time {
        public static int GetCurr() {
            // Whole seconds since the Unix epoch in UTC, truncated to int.
            return (int)((DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds);
        }
    }

    /// <summary>
    /// One shared stopwatch for quick timing. Start resets it, and Display and the getters read it
    /// while it is still running, so each read covers the time since the last Start.
    /// </summary>
    public static class Timer {
        static System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();

        public static void Start() {
            sw.Reset();
            sw.Start();
        }

        public static void Display() {
            UnityEngine.Debug.Log("Took: " + sw.ElapsedTicks + ":" + sw.ElapsedMilliseconds);
        }

        public static void Display(string text) {
            UnityEngine.Debug.Log(text + " Took: " + sw.ElapsedTicks + ":" + sw.ElapsedMilliseconds);
        }

        /// <summary>
        /// Returns Milliseconds since the last start.
        /// </summary>
        /// <returns></returns>
        public static float GetTimeMS() {
            // ElapsedMilliseconds counts whole milliseconds, so the float never has a fractional
            // part.
            return sw.ElapsedMilliseconds;
        }

        /// <summary>
        /// Returns Ticks since the last start.
        /// </summary>
        /// <returns></returns>
        public static float GetTimeTicks() {
            // These are Stopwatch ticks, whose length depends on Stopwatch.Frequency, not
            // 100-nanosecond TimeSpan ticks.
            return sw.ElapsedTicks;
        }
    }

    /// <summary>
    /// Prebuilds a 3 by 3 grid of quads. The mesh at [x, y] uses the uncentered layout of
    /// CreateQuadMesh, spanning (-0.5,-0.5) to (x-0.5, y-0.5), so [2,1] is 2 by 1 units.
    /// </summary>
    public class MeshMatrix
    {
        private Mesh[,] _meshMatrix = new Mesh[3,3]; // x, y
        public MeshMatrix() {
            for (int x = 0; x < _meshMatrix.GetLength(0); x++) {
                for (int y = 0; y < _meshMatrix.GetLength(1); y++) {
                    _meshMatrix[x, y] = new Mesh();
                    _meshMatrix[x, y].vertices = new Vector3[]
                    {
                        new Vector3(-0.5f, -0.5f, 0), // 0 bottom left
                        new Vector3(-0.5f, y-0.5f, 0), // 1 top left
                        new Vector3(x-0.5f, y-0.5f, 0), // 2 top right
                        new Vector3(x-0.5f, -0.5f, 0), // 3 bottom right
                    };
                    _meshMatrix[x, y].uv = new Vector2[]
                    {
                        new Vector2 (0, 0),
                        new Vector2 (0, 1),
                        new Vector2 (1, 1),
                        new Vector2 (1, 0)
                    };
                    _meshMatrix[x, y].triangles = new int[]
                    {
                        // http://answers.unity3d.com/questions/317913/u-triangles-and-clockwisecounterclockwise.html
                        0, 1, 3,
                        3, 1, 2
                    };
                }
            }
        }
    }

    public static class CodeHelp {
        /// <summary>
        /// Code help class
        /// 
        /// at beginning of method
        /// 
        /// Utils.CodeHelp.Stats.EnterMethod(fileName, MethodBase.GetCurrentMethod().Name);
        /// 
        /// At end of method
        /// 
        /// Utils.CodeHelp.Stats.ExitMethod(fileName, MethodBase.GetCurrentMethod().Name);
        /// 
        /// </summary>
        public static class Stats {
            /// <summary>
            /// Per-method call counts, stopwatches and accumulated ticks, all keyed by
            /// "file|method"; the three dictionaries share keys, which are added together on the
            /// first EnterMethod.
            /// </summary>
            private static Dictionary<string, int> counter = new Dictionary<string, int>();
            private static Dictionary<string, Stopwatch> sw = new Dictionary<string, Stopwatch>();
            private static Dictionary<string, float> ticks = new Dictionary<string, float>();

            /// <summary>
            /// Zeroes counts and tick totals but keeps every key and stopwatch, so OutputCounts
            /// skips every method until it is entered again.
            /// </summary>
            public static void Reset() {
                List<string> keyList = new List<string>(counter.Keys);
                foreach (string key in keyList) {
                    counter[key] = 0;
                }
                List<string> keyList2 = new List<string>(ticks.Keys);
                foreach (string key in keyList2) {
                    ticks[key] = 0;
                }
            }

            /// <summary>
            /// Nested or recursive calls to the same method share one stopwatch, and each entry
            /// restarts it.
            /// </summary>
            public static void EnterMethod(string filename, string methodName) {
                string key = filename + "|" + methodName;
                if (counter.ContainsKey(key)) {
                    counter[key]++;
                    sw[key].Reset();
                    sw[key].Start();
                } else {
                    counter.Add(filename + "|" + methodName, 1);
                    ticks.Add(filename + "|" + methodName, 0);
                    sw.Add(filename + "|" + methodName, new Stopwatch());
                    sw[key].Start();
                }
            }

            /// <summary>
            /// Throws KeyNotFoundException if the method was never entered. Ticks accumulate only
            /// from the second call on, so the first timed call is not added to the total.
            /// </summary>
            public static void ExitMethod(string filename, string methodName) {
                string key = filename + "|" + methodName;
                sw[key].Stop();
                if (counter[key] > 1) {
                    ticks[key] += sw[key].ElapsedTicks;
                }
            }

            /// <summary>
            /// Logs each method with a non-zero count, in ascending order of count, as
            /// key|count|total ticks|ticks per call. E.g. 4 calls and 2000 ticks end in
            /// |4|2000|500. The lines go through Log.Write, so they also reach the GUI error list.
            /// </summary>
            public static void OutputCounts() {
                foreach (KeyValuePair<string, int> val in counter
                         .OrderBy(x => x.Value)
                         .ToDictionary(x => x.Key, x => x.Value)) {
                    if (val.Value != 0) {
                        Log.Write(val.Key + "|" + val.Value + "|" + ticks[val.Key] + "|" + (ticks[val.Key] / val.Value));
                    }
                }
            }
        }
    }
}
