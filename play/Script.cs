// The player's part of the host: reads input commands, feeds the mouse, runs frames and prints
// the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Script
{
    /// <summary>
    /// Size of the text grid Show draws the camera view into.
    /// </summary>
    public const int Columns = 27, Rows = 24;

    /// <summary>
    /// Runs the lines in order until end of input; a command that throws, such as a missing
    /// argument or a number that does not parse, ends the run.
    /// </summary>
    public static void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null) Execute(line);
    }

    /// <summary>One command: seed N, click NAME, down/move/up X Y, wait S, show; # starts a comment.</summary>
    public static void Execute(string line)
    {
        // Everything from the first # on is dropped and the rest is split on whitespace: "wait 1.5
        // # land" gives wait and 1.5.
        int hash = line.IndexOf('#');
        string[] words = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "seed":
                UnityEngine.Random.InitState(int.Parse(words[1]));
                break;
            case "click":
                // Only active buttons are found; with two of one name the first one found wins. A
                // frame runs even when none matched.
                UIButton button = Object.FindObjectsOfType<UIButton>().FirstOrDefault(b => b.name == words[1]);
                if (button == null) Console.WriteLine("no active button " + words[1]);
                else Player.Send(button, "OnClick");
                Player.Frame();
                break;
            case "down":
            case "move":
            case "up":
                // down and move press the mouse at the point, up releases it there, and each runs
                // one frame.
                Input.SetMouse(words[0] != "up", new Vector3(Number(words[1]), Number(words[2]), 0));
                Player.Frame();
                break;
            case "wait":
                Player.Run(Number(words[1]));
                break;
            case "show":
                Console.Write(Show());
                break;
            default:
                Console.WriteLine("unknown command: " + line.Trim());
                break;
        }
    }

    static float Number(string word)
    {
        // Invariant culture, so 1.5 parses with a dot whatever the machine's locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>The camera's view as characters, then the active labels and buttons.</summary>
    public static string Show()
    {
        Camera cam = Camera.main;
        // Half extents of the orthographic view; with size 5 and aspect 0.5625, halfWidth is
        // 2.8125, so a cell is about 0.208 wide and 0.417 tall.
        float halfHeight = cam.orthographicSize, halfWidth = halfHeight * cam.aspect;
        Vector3 center = cam.transform.position;
        float cellWidth = 2 * halfWidth / Columns, cellHeight = 2 * halfHeight / Rows;
        var grid = new char[Rows, Columns];
        for (int r = 0; r < Rows; r++)
            for (int c = 0; c < Columns; c++) grid[r, c] = ' ';
        // The view's left edge maps to column 0 and its right edge to Columns, one past the end,
        // which Put drops.
        int Column(float x) { return (int)Math.Floor((x - center.x + halfWidth) / cellWidth); }
        // Rows count down from the top: the top edge is row 0.
        int Row(float y) { return (int)Math.Floor((center.y + halfHeight - y) / cellHeight); }
        void Put(int r, int c, char ch) { if (r >= 0 && r < Rows && c >= 0 && c < Columns) grid[r, c] = ch; }

        // A sprite covers the cells whose centres lie inside it, turned as its transform is; a
        // sprite smaller than a cell marks the cell it stands in.
        foreach (var sr in Object.FindObjectsOfType<SpriteRenderer>().OrderBy(s => s.sortingOrder))
        {
            if (!sr.enabled || sr.sprite == null || sr.bounds.size.x == 0 || sr.bounds.size.y == 0) continue;
            // A sprite is drawn with the first letter of its object's name, so WallLeft shows W
            // and ball shows b.
            char ch = sr.gameObject.name[0];
            // Extents in the sprite's own units, compared against the cell centre taken into the
            // transform's local space, so scale and rotation both count.
            Vector3 half = sr.sprite.bounds.extents;
            bool any = false;
            for (int r = 0; r < Rows; r++)
                for (int c = 0; c < Columns; c++)
                {
                    var cell = new Vector3(center.x - halfWidth + (c + 0.5f) * cellWidth, center.y + halfHeight - (r + 0.5f) * cellHeight, 0);
                    Vector3 local = sr.transform.InverseTransformPoint(cell);
                    if (Math.Abs(local.x) > half.x || Math.Abs(local.y) > half.y) continue;
                    grid[r, c] = ch;
                    any = true;
                }
            if (!any) Put(Row(sr.transform.position.y), Column(sr.transform.position.x), ch);
        }
        // Text is drawn after every sprite and overwrites them.
        foreach (var text in Object.FindObjectsOfType<TextMesh>())
        {
            Vector3 scale = text.transform.lossyScale;
            if (string.IsNullOrEmpty(text.text) || scale.x == 0 || scale.y == 0) continue;
            Vector3 p = text.transform.position;
            // Centres the text on its column: three characters start one column left of it, two
            // start at the column itself.
            int c0 = Column(p.x) - (text.text.Length - 1) / 2;
            for (int i = 0; i < text.text.Length; i++) Put(Row(p.y), c0 + i, text.text[i]);
        }

        var screen = new StringBuilder();
        string border = "+" + new string('-', Columns) + "+";
        screen.AppendLine(border);
        for (int r = 0; r < Rows; r++)
        {
            screen.Append('|');
            for (int c = 0; c < Columns; c++) screen.Append(grid[r, c]);
            screen.AppendLine("|");
        }
        screen.AppendLine(border);
        // Only active labels with text, each shown as its object name and text.
        foreach (var label in Object.FindObjectsOfType<UILabel>())
            if (!string.IsNullOrEmpty(label.text)) screen.AppendLine(label.name + ": " + label.text);
        // The names listed here are the ones click accepts.
        screen.AppendLine("buttons: " + string.Join(" ", Object.FindObjectsOfType<UIButton>().Select(b => b.name)));
        return screen.ToString();
    }
}
