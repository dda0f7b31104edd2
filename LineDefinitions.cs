/*
 * Builds the payline table for one machine table type, plus one color per line index. The
 * constructor creates the 100-entry color array, runs the single builder its switch picks, then
 * fills every color through setColor and compares the two counts. Each builder allocates lines at
 * its own fixed size and fills every slot by passing setLine a list of row indexes in reel order.
 * setLine turns that list into Vector2 points with the reel as x and the row as y. The builders
 * and the final check share the lines field, so a builder must run before that check reads
 * lines.Length.
 */
using UnityEngine;
using System.Collections.Generic;
using MelriRia;

#region LAYOUT

/*
 * 3 x 5 Reel Board layout :
 * 0,0     1,0    2,0    3,0    4,0
 * 0,1     1,1    2,1    3,1    4,1
 * 0,2     1,2    2,2    3,2    4,2
 * 
 */

#endregion

/// <summary>
/// Line definitions.
/// </summary>
public class LineDefinitions
{	
    /// <summary>
    /// The lines defined for our logic
    /// </summary>
    public Vector2[][] lines;

    /// <summary>
    /// Size of the color table built in the constructor. The largest line sets below have 100 lines
    /// (3x5 and 3x3x3x7x7x7), so this must stay at least 100. If it is smaller, the check at the
    /// end of the constructor logs an error and some line indexes have no color entry.
    /// </summary>
    public static readonly int MAX_NUMBER_OF_COLORS = 100;
    // Diferent colors of vectrosity lines
    public Color[] m_LineColors;

    // All the methods used to compose the corect line array are below this point; the array is called lines
    /// <summary>
    /// Builds the lines for the given machine table type and sets up the line colors
    /// </summary>
    public LineDefinitions (MachineTableType tableType)
    {
        // The color array is created before any builder runs and is filled after them. Its length
        // is always 100, whatever the table type, so even the single-line 1x3 machine gets all 100
        // colors.
        m_LineColors = new Color[MAX_NUMBER_OF_COLORS];
        // Every branch must assign lines, because the check after the colors reads lines.Length. A
        // case that built nothing would throw a NullReferenceException there.
        switch (tableType)
        {
            // TABLE_3X5 builds 100 lines of five entries with rows 0 to 2. The default branch
            // gives unlisted types this same result.
            case MachineTableType.TABLE_3X5:
                // Each builder replaces lines with a new array, so the table is whatever the one
                // builder chosen here produces; the switch runs exactly one per construction.
                buildLinesFor3x5Machine ();
                break;
            // TABLE_4X5 builds 50 lines of five entries with rows 0 to 3.
            case MachineTableType.TABLE_4X5:
                // On this table, color indexes 50 to 99 are filled but no line has those indexes.
                buildLinesFor4x5Machine ();
                break;
            // Both 3x3 variants share the same 27 lines.
            case MachineTableType.TABLE_3X3:
            // This label shares the body above. Changing the 3x3 lines changes both variants at
            // once; giving one variant its own set would need its own case and builder.
            case MachineTableType.TABLE_3X3_CLASSIC_RETRO:
                // The 3x3 builder allocates 27 slots, one for each way of picking a row from 0 to
                // 2 on three reels.
                buildLinesFor3x3Machine ();
                break;
            // TABLE_1X3 builds a single line, so m_LineColors[0] is the only color with a matching
            // line on this machine.
            case MachineTableType.TABLE_1X3:
                buildLinesFor1x3Machine ();
                break;
            // TABLE_4X4X4X3X2 builds 25 lines whose highest row is 3 on the first three reels,
            // then 2 and 1 on the last two.
            case MachineTableType.TABLE_4X4X4X3X2:
                buildLinesFor4x4x4x3x2Machine ();
                break;
            // TABLE_3X4X4X4X3 builds 25 lines where the middle three reels reach row 3 and the
            // outer two stop at row 2.
            case MachineTableType.TABLE_3X4X4X4X3:
                buildLinesFor3x4x4x4x3Machine ();
                break;
            // This set has 80 lines of six entries each, with rows 0 to 3.
            case MachineTableType.TABLE_6X4:
                // This builder allocates exactly 80 slots, so color indexes 80 to 99 have no line
                // on this table.
                buildLinesFor6x4Machine ();
                break;
            // This set has 50 lines of five entries each, with rows 0 to 5. The entry count is not
            // the one TABLE_6X4 uses.
            case MachineTableType.TABLE_6X5:
                // Same line count as TABLE_4X5 and TABLE_5X5, but with a row range of 0 to 5.
                buildLinesFor6x5Machine ();
                break;
            // TABLE_2X4X4X4X2 builds 40 lines; its outer reels only ever use rows 0 and 1.
            case MachineTableType.TABLE_2X4X4X4X2:
                buildLinesFor2x4x4x4x2Machine ();
                break;
            // TABLE_3X3X3X7X7X7 builds 100 lines of six entries. This is one of the two sets whose
            // size equals MAX_NUMBER_OF_COLORS exactly.
            case MachineTableType.TABLE_3X3X3X7X7X7:
                buildLinesFor3x3x3x7x7x7Machine ();
                break;
            // TABLE_5X5 builds 50 lines of five entries with rows 0 to 4.
            case MachineTableType.TABLE_5X5:
                buildLinesFor5x5Machine ();
                break;
            // Any table type without its own case gets the 3x5 set of 100 lines rather than an
            // error.
            default:
                // The fallback produces no log entry, so an enum value without a case still yields
                // a full 100-line board and nothing reports the substitution.
                buildLinesFor3x5Machine ();
                break;
        }

        // Line colors
        this.m_LineColors [0] = setColor (255, 255, 0);
        // The length check below expects one color per line index, so entry n goes with line n.
        // All 100 slots are written. A skipped slot would keep the default Color (0,0,0,0), which
        // is fully transparent.
        this.m_LineColors [1] = setColor (50, 50, 255);
        // setColor divides each channel by 255, so (255, 29, 11) becomes about (1, 0.114, 0.043)
        // with alpha 1.
        this.m_LineColors [2] = setColor (255, 29, 11);
        // (200, 0, 255) becomes about (0.784, 0, 1, 1). A channel of 0 stays exactly 0.
        this.m_LineColors [3] = setColor (200, 0, 255);
        this.m_LineColors [4] = setColor (255, 33, 255);
        // (100, 255, 0) becomes about (0.392, 1, 0), with green at full strength.
        this.m_LineColors [5] = setColor (100, 255, 0);
        this.m_LineColors [6] = setColor (200, 255, 0);
        this.m_LineColors [7] = setColor (255, 255, 61);
        this.m_LineColors [8] = setColor (255, 255, 200);
        // (255, 150, 0) is the worked example in the setColor summary: about (1, 0.588, 0).
        this.m_LineColors [9] = setColor (255, 150, 0);
        this.m_LineColors [10] = setColor (200, 255, 50);
        this.m_LineColors [11] = setColor (255, 100, 255);
        this.m_LineColors [12] = setColor (255, 200, 255);
        this.m_LineColors [13] = setColor (255, 0, 50);
        this.m_LineColors [14] = setColor (255, 100, 0);
        this.m_LineColors [15] = setColor (0, 255, 100);
        // (255, 0, 0) gives exactly (1, 0, 0, 1), because 255 / 255f is 1 and 0 / 255f is 0.
        this.m_LineColors [16] = setColor (255, 0, 0);
        this.m_LineColors [17] = setColor (255, 0, 255);
        this.m_LineColors [18] = setColor (255, 150, 100);
        // (100, 100, 255) becomes about (0.392, 0.392, 1).
        this.m_LineColors [19] = setColor (100, 100, 255);
        this.m_LineColors [20] = setColor (255, 115, 148);
        this.m_LineColors [21] = setColor (57, 83, 255);
        this.m_LineColors [22] = setColor (103, 255, 48);
        this.m_LineColors [23] = setColor (150, 255, 150);
        // Indexes 24 to 26 use 250 instead of 255 for their strongest channel, so that channel
        // comes out at about 0.98 rather than 1.
        this.m_LineColors [24] = setColor (50, 50, 250);
        // The two 25-line tables use indexes 0 to 24 only, so on those machines this entry and
        // every later one has no line.
        this.m_LineColors [25] = setColor (50, 250, 50);
        this.m_LineColors [26] = setColor (250, 50, 50);
        // Index 27 is the first slot past the 27 lines of the 3x3 tables. From here up, only
        // tables with more lines pair a line with these colors.
        this.m_LineColors [27] = setColor (33, 255, 255);
        this.m_LineColors [28] = setColor (255, 255, 33); 
        this.m_LineColors [29] = setColor (11, 29, 255);
        this.m_LineColors [30] = setColor (235, 255, 0);
        this.m_LineColors [31] = setColor (50, 120, 255);
        this.m_LineColors [32] = setColor (155, 29, 11);
        this.m_LineColors [33] = setColor (150, 0, 200);
        this.m_LineColors [34] = setColor (100, 33, 255);
        this.m_LineColors [35] = setColor (200, 255, 0);
        this.m_LineColors [36] = setColor (50, 255, 0);
        this.m_LineColors [37] = setColor (75, 255, 61);
        this.m_LineColors [38] = setColor (100, 255, 200);
        this.m_LineColors [39] = setColor (55, 150, 0);
        // The 2x4x4x4x2 table pairs its last line with index 39, so index 40 onward stays unused
        // there.
        this.m_LineColors [40] = setColor (75, 255, 50);
        this.m_LineColors [41] = setColor (30, 100, 255);
        this.m_LineColors [42] = setColor (17, 200, 255);
        this.m_LineColors [43] = setColor (50, 0, 100);
        this.m_LineColors [44] = setColor (55, 200, 0);
        this.m_LineColors [45] = setColor (0, 150, 100);
        this.m_LineColors [46] = setColor (100, 0, 0);
        this.m_LineColors [47] = setColor (40, 0, 200);
        this.m_LineColors [48] = setColor (150, 150, 200);
        this.m_LineColors [49] = setColor (200, 100, 175);
        // From index 50 on, only the 3x5, 6x4 and 3x3x3x7x7x7 tables have matching lines; the 4x5,
        // 6x5 and 5x5 tables stop at 49.
        this.m_LineColors [50] = setColor (118, 199, 239);
        this.m_LineColors [51] = setColor (237, 179, 87);
        this.m_LineColors [52] = setColor (237, 92, 251);
        this.m_LineColors [53] = setColor (245, 102, 235);
        this.m_LineColors [54] = setColor (219, 65, 81);
        this.m_LineColors [55] = setColor (239, 232, 117);
        this.m_LineColors [56] = setColor (221, 245, 123);
        this.m_LineColors [57] = setColor (244, 129, 148);
        this.m_LineColors [58] = setColor (255, 138, 111);
        this.m_LineColors [59] = setColor (71, 212, 138);
        this.m_LineColors [60] = setColor (211, 120, 244);
        this.m_LineColors [61] = setColor (186, 238, 99);
        this.m_LineColors [62] = setColor (254, 159, 97);
        this.m_LineColors [63] = setColor (255, 138, 111);
        this.m_LineColors [64] = setColor (245, 109, 162);
        this.m_LineColors [65] = setColor (169, 119, 227);
        this.m_LineColors [66] = setColor (71, 161, 239);
        // Equal channels give a grey: (196, 196, 196) is about (0.769, 0.769, 0.769). Indexes 68
        // and 72 are greys too.
        this.m_LineColors [67] = setColor (196, 196, 196);
        this.m_LineColors [68] = setColor (214, 214, 214);
        this.m_LineColors [69] = setColor (123, 236, 127);
        this.m_LineColors [70] = setColor (252, 184, 120);
        this.m_LineColors [71] = setColor (122, 138, 236);
        this.m_LineColors [72] = setColor (168, 168, 168);
        this.m_LineColors [73] = setColor (68, 224, 240);
        this.m_LineColors [74] = setColor (155, 243, 114);
        this.m_LineColors [75] = setColor (250, 103, 137);
        this.m_LineColors [76] = setColor (246, 228, 100);
        this.m_LineColors [77] = setColor (253, 204, 112);
        this.m_LineColors [78] = setColor (78, 232, 231);
        this.m_LineColors [79] = setColor (81, 164, 252);
        this.m_LineColors [80] = setColor (237, 102, 243);
        this.m_LineColors [81] = setColor (253, 166, 94);
        this.m_LineColors [82] = setColor (244, 48, 121);
        this.m_LineColors [83] = setColor (74, 78, 222);
        this.m_LineColors [84] = setColor (83, 245, 153);
        this.m_LineColors [85] = setColor (94, 108, 251);
        this.m_LineColors [86] = setColor (227, 147, 24);
        this.m_LineColors [87] = setColor (162, 251, 254);
        this.m_LineColors [88] = setColor (200, 157, 0);
        this.m_LineColors [89] = setColor (150, 103, 226);
        this.m_LineColors [90] = setColor (213, 63, 204);
        this.m_LineColors [91] = setColor (171, 173, 253);
        this.m_LineColors [92] = setColor (142, 187, 245);
        this.m_LineColors [93] = setColor (147, 225, 61);
        this.m_LineColors [94] = setColor (142, 119, 52);
        this.m_LineColors [95] = setColor (106, 165, 255);
        this.m_LineColors [96] = setColor (156, 254, 24);
        this.m_LineColors [97] = setColor (88, 101, 28);
        this.m_LineColors [98] = setColor (244, 253, 140);
        // Index 99 is the last slot of the 100-entry array. Writing index 100 would throw
        // IndexOutOfRangeException unless MAX_NUMBER_OF_COLORS grows too.
        this.m_LineColors [99] = setColor (216, 100, 131);

        // This only logs; the constructor still finishes and returns an object with fewer colors
        // than lines. With the builders in this file the most lines is 100 against 100 colors, so
        // this branch never runs.
        if(this.lines.Length > this.m_LineColors.Length)
        {
            // This is the constructor's only report of a problem. It neither throws nor resizes
            // either array, so indexing m_LineColors with a line number above 99 would still throw
            // IndexOutOfRangeException.
            LogManager.sharedManager.LogError ("ERROR!! The line colors array doesn't contain the color definitions for all lines!");
        }
    }

    /// <summary>
    /// Configures the line definitions for a 1 x 3 slot machine
    /// </summary>
    private void buildLinesFor1x3Machine ()
    {
        //We have 1 line defined
        this.lines = new Vector2[1][];

        //Line 0
        int currentLineNumber = 0;
        // The only line is row 0 on all three reels, stored as (0,0),(1,0),(2,0).
        List<int> reelIndexes = new List<int> ();
        // The three Adds are reels 0, 1 and 2 in that order. Each is row 0, the only row index
        // this table uses.
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        // lines has a single slot, so currentLineNumber must stay 0. A value of 1 would throw
        // IndexOutOfRangeException inside setLine.
        this.setLine (currentLineNumber, reelIndexes);

        // Of all the builders, only this one logs, and it does so after lines[0] is already set.
        LogManager.sharedManager.Log (string.Format("Line definitions : {0}", this.lines));
    }

    /// <summary>
    /// Configures the line definitions for a 3 x 5 slot machine
    /// </summary>
    private void buildLinesFor3x5Machine ()
    {
        //We have 100 lines defined
        this.lines = new Vector2[100][];

        //Line 0
        int currentLineNumber = 0;
        // Rows go from 0 at the top to 2 at the bottom, as in the layout at the top of the file.
        // Every list in this method has five entries, one per reel, in reel order. Line 0 is the
        // middle row: (0,1),(1,1),(2,1),(3,1),(4,1).
        List<int> reelIndexes = new List<int> ();
        // The list order is the reel order. setLine uses each value's position as x, so swapping
        // two Adds moves rows between reels.
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        // lines[0] goes with m_LineColors[0], the (255, 255, 0) yellow, because colors are looked
        // up by the same index. Reordering these blocks therefore changes which color each line
        // gets.
        this.setLine (currentLineNumber, reelIndexes);

        //Line 1
        currentLineNumber = 1;
        // Each line gets a new list. setLine copies the values into a new Vector2 array, so the
        // stored line does not depend on this list afterwards.
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        // If two blocks used the same currentLineNumber, the later setLine call would replace the
        // earlier line and another slot would stay null.
        this.setLine (currentLineNumber, reelIndexes);

        //Line 2
        currentLineNumber = 2;
        // Lines 0, 1 and 2 are the straight rows in the order middle, top, bottom. The line index
        // therefore does not follow the row index.
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        // A slot that no setLine call reaches keeps the null that new Vector2[100][] put there, so
        // reading lines[n] for it gives null rather than an empty line.
        this.setLine (currentLineNumber, reelIndexes);

        //Line 3
        currentLineNumber = 3;
        // Becomes (0,0),(1,1),(2,2),(3,1),(4,0): it goes from the top row down to the bottom row
        // at reel 2 and back up.
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 4
        currentLineNumber = 4;
        // This is line 3 mirrored: (0,2),(1,1),(2,0),(3,1),(4,2).
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 5
        currentLineNumber = 5;
        // It starts and ends on the middle row and runs along the top row on reels 1 to 3.
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 6
        currentLineNumber = 6;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 7
        currentLineNumber = 7;
        // A descending step: (0,0),(1,0),(2,1),(3,2),(4,2), with the top row on the first two
        // reels and the bottom row on the last two.
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 8
        currentLineNumber = 8;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 9
        currentLineNumber = 9;
        // A zigzag through all three rows: (0,1),(1,2),(2,1),(3,0),(4,1).
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 10
        currentLineNumber = 10;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 11
        currentLineNumber = 11;
        // (0,0),(1,1),(2,1),(3,1),(4,0). The two outer reels are on row 0 and the middle three on
        // row 1.
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 12
        currentLineNumber = 12;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 13
        currentLineNumber = 13;
        // Alternates rows 0 and 1: (0,0),(1,1),(2,0),(3,1),(4,0). Row 2 is never used.
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 14
        currentLineNumber = 14;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 15
        currentLineNumber = 15;
        // Only reel 2 leaves row 1, going to row 0: (0,1),(1,1),(2,0),(3,1),(4,1).
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 16
        currentLineNumber = 16;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 17
        currentLineNumber = 17;
        // Only reel 2 leaves the top row, jumping straight to the bottom row and back. Lines may
        // skip the middle row between neighbouring reels.
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 18
        currentLineNumber = 18;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 19
        currentLineNumber = 19;
        // (0,0),(1,2),(2,2),(3,2),(4,0). The outer reels are on row 0, the middle three on row 2,
        // and row 1 is not used at all.
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 20
        currentLineNumber = 20;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 21
        currentLineNumber = 21;
        // (0,1),(1,2),(2,0),(3,2),(4,1). Every step between neighbouring reels changes the row,
        // and the step into reel 2 spans two rows.
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 22
        currentLineNumber = 22;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 23
        currentLineNumber = 23;
        // Every step jumps the full height between rows 0 and 2: (0,0),(1,2),(2,0),(3,2),(4,0).
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 24
        currentLineNumber = 24;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 25
        currentLineNumber = 25;
        // Becomes (0,2),(1,0),(2,1),(3,2),(4,0). No pattern is needed; any row from 0 to 2 is
        // allowed on each reel.
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 26
        currentLineNumber = 26;
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 27
        currentLineNumber = 27;
        // (0,0),(1,2),(2,1),(3,2),(4,0), symmetric around reel 2.
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 28
        currentLineNumber = 28;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 29
        currentLineNumber = 29;
        // (0,2),(1,1),(2,0),(3,0),(4,1). It reaches row 0 by reel 2, stays there on reel 3 and
        // ends on row 1.
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 30
        currentLineNumber = 30;
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 31
        currentLineNumber = 31;
        // Two reels on row 0, then three on row 2, with a two-row jump between reels 1 and 2:
        // (0,0),(1,0),(2,2),(3,2),(4,2).
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 32
        currentLineNumber = 32;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 33
        currentLineNumber = 33;
        // (0,1),(1,0),(2,2),(3,1),(4,2).
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 34
        currentLineNumber = 34;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 35
        currentLineNumber = 35;
        // Alternates rows 1 and 0, starting and ending on row 1: (0,1),(1,0),(2,1),(3,0),(4,1).
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 36
        currentLineNumber = 36;
        // Alternates rows 1 and 2: (0,1),(1,2),(2,1),(3,2),(4,1).
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 37
        currentLineNumber = 37;
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 38
        currentLineNumber = 38;
        // (0,2),(1,1),(2,2),(3,0),(4,0).
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 39
        currentLineNumber = 39;
        // (0,2),(1,0),(2,0),(3,1),(4,2).
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 40
        currentLineNumber = 40;
        // (0,1),(1,2),(2,2),(3,0),(4,0).
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 41
        currentLineNumber = 41;
        // A gradual slope: (0,0),(1,0),(2,1),(3,1),(4,2). No two neighbouring reels differ by more
        // than one row.
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 42
        currentLineNumber = 42;
        // (0,1),(1,0),(2,2),(3,1),(4,0).
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 43
        currentLineNumber = 43;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 44
        currentLineNumber = 44;
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 45
        currentLineNumber = 45;
        // (0,2),(1,1),(2,0),(3,2),(4,1).
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 46
        currentLineNumber = 46;
        // (0,1),(1,0),(2,1),(3,2),(4,2).
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 47
        currentLineNumber = 47;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 48
        currentLineNumber = 48;
        // Row 2 everywhere except reel 2 on row 1: (0,2),(1,2),(2,1),(3,2),(4,2).
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 49
        currentLineNumber = 49;
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 50
        currentLineNumber = 50;
        // (0,2),(1,1),(2,2),(3,0),(4,1).
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 51
        currentLineNumber = 51;
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 52
        currentLineNumber = 52;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 53
        currentLineNumber = 53;
        // (0,1),(1,1),(2,1),(3,1),(4,2).
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 54
        currentLineNumber = 54;
        // Only reel 0 is off row 0: (0,2),(1,0),(2,0),(3,0),(4,0).
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 55
        currentLineNumber = 55;
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 56
        currentLineNumber = 56;
        // (0,1),(1,1),(2,1),(3,1),(4,0).
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 57
        currentLineNumber = 57;
        // (0,0),(1,0),(2,0),(3,0),(4,1).
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 58
        currentLineNumber = 58;
        // (0,2),(1,2),(2,2),(3,2),(4,0). The last reel jumps the full height.
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 59
        currentLineNumber = 59;
        // (0,1),(1,1),(2,1),(3,0),(4,2). Three reels stay on row 1, then the row changes on each
        // of the last two reels.
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 60
        currentLineNumber = 60;
        // (0,0),(1,0),(2,0),(3,1),(4,1).
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 61
        currentLineNumber = 61;
        // (0,2),(1,2),(2,2),(3,1),(4,2). Only reel 3 leaves row 2.
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 62
        currentLineNumber = 62;
        // (0,1),(1,1),(2,1),(3,2),(4,1). Only reel 3 leaves row 1.
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 63
        currentLineNumber = 63;
        // (0,1),(1,0),(2,0),(3,0),(4,0). Only reel 0 is off row 0.
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 64
        currentLineNumber = 64;
        // (0,0),(1,2),(2,2),(3,2),(4,1).
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 65
        currentLineNumber = 65;
        // A slope from row 2 to row 0: (0,2),(1,1),(2,1),(3,1),(4,0).
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 66
        currentLineNumber = 66;
        // (0,0),(1,0),(2,0),(3,0),(4,2). The last reel jumps two rows.
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 67
        currentLineNumber = 67;
        // (0,2),(1,2),(2,2),(3,1),(4,1).
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 68
        currentLineNumber = 68;
        // (0,1),(1,1),(2,1),(3,2),(4,2).
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 69
        currentLineNumber = 69;
        // (0,0),(1,2),(2,0),(3,0),(4,0). Only reel 1 leaves row 0.
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 70
        currentLineNumber = 70;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 71
        currentLineNumber = 71;
        // (0,1),(1,1),(2,1),(3,0),(4,1). Only reel 3 leaves row 1.
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 72
        currentLineNumber = 72;
        // (0,0),(1,0),(2,0),(3,1),(4,0).
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 73
        currentLineNumber = 73;
        // (0,2),(1,2),(2,2),(3,1),(4,0).
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 74
        currentLineNumber = 74;
        // (0,1),(1,1),(2,0),(3,2),(4,2).
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 75
        currentLineNumber = 75;
        // (0,0),(1,0),(2,1),(3,0),(4,1).
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 76
        currentLineNumber = 76;
        // (0,2),(1,2),(2,2),(3,0),(4,2).
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 77
        currentLineNumber = 77;
        // (0,1),(1,1),(2,1),(3,2),(4,0).
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 78
        currentLineNumber = 78;
        // (0,2),(1,0),(2,0),(3,1),(4,1).
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 79
        currentLineNumber = 79;
        // (0,0),(1,2),(2,2),(3,1),(4,2).
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 80
        currentLineNumber = 80;
        // (0,1),(1,1),(2,1),(3,0),(4,0).
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 81
        currentLineNumber = 81;
        // (0,0),(1,0),(2,0),(3,2),(4,1).
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 82
        currentLineNumber = 82;
        // (0,2),(1,2),(2,2),(3,0),(4,1).
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 83
        currentLineNumber = 83;
        // (0,1),(1,1),(2,0),(3,2),(4,0).
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 84
        currentLineNumber = 84;
        // (0,2),(1,0),(2,1),(3,1),(4,2).
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 85
        currentLineNumber = 85;
        // (0,0),(1,2),(2,2),(3,1),(4,1).
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 86
        currentLineNumber = 86;
        // (0,1),(1,1),(2,0),(3,0),(4,2).
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 87
        currentLineNumber = 87;
        // (0,0),(1,0),(2,1),(3,2),(4,0).
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 88
        currentLineNumber = 88;
        // (0,2),(1,2),(2,2),(3,0),(4,0).
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 89
        currentLineNumber = 89;
        // (0,1),(1,1),(2,0),(3,2),(4,1).
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 90
        currentLineNumber = 90;
        // (0,1),(1,0),(2,1),(3,1),(4,2).
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 91
        currentLineNumber = 91;
        // (0,0),(1,2),(2,2),(3,1),(4,0).
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 92
        currentLineNumber = 92;
        // (0,0),(1,2),(2,2),(3,0),(4,0).
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 93
        currentLineNumber = 93;
        // (0,2),(1,0),(2,0),(3,0),(4,1).
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 94
        currentLineNumber = 94;
        // (0,0),(1,2),(2,2),(3,0),(4,2).
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 95
        currentLineNumber = 95;
        // (0,1),(1,1),(2,0),(3,1),(4,0).
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 96
        currentLineNumber = 96;
        // (0,0),(1,0),(2,1),(3,2),(4,1).
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 97
        currentLineNumber = 97;
        // (0,2),(1,2),(2,1),(3,2),(4,1).
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 98
        currentLineNumber = 98;
        // (0,1),(1,1),(2,2),(3,1),(4,2).
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 99
        currentLineNumber = 99;
        // Line 99 fills the last slot of the 100-element array. A line 100 would throw
        // IndexOutOfRangeException in setLine unless the allocation above grows, and it would also
        // have no color among the 100.
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        // After this call all 100 slots are set, so the constructor's check sees 100 lines against
        // 100 colors and does not log.
        this.setLine (currentLineNumber, reelIndexes);
    }

    /// <summary>
    /// Configures the line definitions for a 4 x 5 slot machine
    /// </summary>
    private void buildLinesFor4x5Machine ()
    {
        //We have 50 lines defined
        this.lines = new Vector2[50][];

        //Line 0
        int currentLineNumber = 0;
        // This set has four rows, 0 to 3, and five reels. Lines 0 to 3 are the straight rows in
        // the order 1, 2, 0, 3.
        List<int> reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        // lines[0] here is row 1, so in this set, too, the line index does not follow the row
        // index.
        this.setLine (currentLineNumber, reelIndexes);

        //Line 1
        currentLineNumber = 1;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 2
        currentLineNumber = 2;
        reelIndexes = new List<int> ();
        // Row 0 on every reel: (0,0),(1,0),(2,0),(3,0),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 3
        currentLineNumber = 3;
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 4
        currentLineNumber = 4;
        // Becomes (0,1),(1,2),(2,3),(3,2),(4,1): it reaches the bottom row, row 3, on reel 2.
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 5
        currentLineNumber = 5;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 6
        currentLineNumber = 6;
        // A diagonal from row 0 on reels 0 and 1 down to row 3 on reel 4:
        // (0,0),(1,0),(2,1),(3,2),(4,3).
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 7
        currentLineNumber = 7;
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 8
        currentLineNumber = 8;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,0),(3,0),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 9
        currentLineNumber = 9;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 10
        currentLineNumber = 10;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,2),(3,3),(4,3). The row index rises by one per reel until it reaches 3.
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 11
        currentLineNumber = 11;
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 12
        currentLineNumber = 12;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,1),(3,2),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 13
        currentLineNumber = 13;
        reelIndexes = new List<int> ();
        // (0,2),(1,3),(2,2),(3,1),(4,3). This line is not symmetric around reel 2.
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 14
        currentLineNumber = 14;
        reelIndexes = new List<int> ();
        // Alternates rows 0 and 1: (0,0),(1,1),(2,0),(3,1),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 15
        currentLineNumber = 15;
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 16
        currentLineNumber = 16;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,1),(3,0),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 17
        currentLineNumber = 17;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 18
        currentLineNumber = 18;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,1),(3,1),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 19
        currentLineNumber = 19;
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 20
        currentLineNumber = 20;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,2),(3,3),(4,3).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 21
        currentLineNumber = 21;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 22
        currentLineNumber = 22;
        reelIndexes = new List<int> ();
        // Row 1 everywhere except reel 2, which is on row 0.
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 23
        currentLineNumber = 23;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 24
        currentLineNumber = 24;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,2),(3,2),(4,3).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 25
        currentLineNumber = 25;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,2),(3,1),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 26
        currentLineNumber = 26;
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 27
        currentLineNumber = 27;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,1),(3,0),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 28
        currentLineNumber = 28;
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 29
        currentLineNumber = 29;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,2),(3,1),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 30
        currentLineNumber = 30;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 31
        currentLineNumber = 31;
        reelIndexes = new List<int> ();
        // Alternates rows 2 and 1: (0,2),(1,1),(2,2),(3,1),(4,2).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 32
        currentLineNumber = 32;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 33
        currentLineNumber = 33;
        reelIndexes = new List<int> ();
        // Alternates rows 1 and 0: (0,1),(1,0),(2,1),(3,0),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 34
        currentLineNumber = 34;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 35
        currentLineNumber = 35;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,1),(3,1),(4,2).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 36
        currentLineNumber = 36;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 37
        currentLineNumber = 37;
        reelIndexes = new List<int> ();
        // Reel 2 jumps from row 0 on reel 1 to row 3 and back to row 0 on reel 3. Neighbouring
        // reels may differ by more than one row.
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 38
        currentLineNumber = 38;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 39
        currentLineNumber = 39;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,3),(3,1),(4,2).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 40
        currentLineNumber = 40;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 41
        currentLineNumber = 41;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,2),(3,0),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 42
        currentLineNumber = 42;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 43
        currentLineNumber = 43;
        reelIndexes = new List<int> ();
        // Alternates rows 0 and 2, a two-row jump at every step.
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 44
        currentLineNumber = 44;
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (1);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 45
        currentLineNumber = 45;
        reelIndexes = new List<int> ();
        // (0,1),(1,3),(2,1),(3,3),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 46
        currentLineNumber = 46;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 47
        currentLineNumber = 47;
        reelIndexes = new List<int> ();
        // Row 2 everywhere except reel 2 on row 0.
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 48
        currentLineNumber = 48;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 49
        currentLineNumber = 49;
        // Line 49 is the last of the 50 slots allocated above. The array must grow before a line
        // 50 is added.
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        // With slot 49 set, none of the 50 slots is null.
        this.setLine (currentLineNumber, reelIndexes);
    }
    /// <summary>
    /// Configures the line definitions for a 3 x 3 slot machine
    /// </summary>
    private void buildLinesFor3x3Machine ()
    {
        //We have 27 lines defined
        this.lines = new Vector2[27][];

        // BEGIN PAYLINES

        //Line 0
        int currentLineNumber = 0;
        // The 27 lists in this method cover every choice of row 0 to 2 on each of the three reels
        // (3 × 3 × 3 = 27), and each appears exactly once. Any further line here would repeat one
        // of them.
        List<int> reelIndexes = new List<int> ();
        // Row 1 on all three reels: (0,1),(1,1),(2,1).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        // Every list in this method has three entries, so each stored line is a three-point
        // Vector2 array with x from 0 to 2.
        this.setLine (currentLineNumber, reelIndexes);

        //Line 1
        currentLineNumber = 1;
        reelIndexes = new List<int> ();
        // Row 0 on all three reels.
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 2
        currentLineNumber = 2;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 3
        currentLineNumber = 3;
        // The diagonal from the top-left to the bottom-right: (0,0),(1,1),(2,2).
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 4
        currentLineNumber = 4;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 5
        currentLineNumber = 5;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,0): a V whose point is on reel 1.
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 6
        currentLineNumber = 6;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 7
        currentLineNumber = 7;
        reelIndexes = new List<int> ();
        // (0,0),(1,2),(2,0). Reel 1 is two rows away from both neighbours.
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 8
        currentLineNumber = 8;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 9
        currentLineNumber = 9;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,1).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 10
        currentLineNumber = 10;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 11
        currentLineNumber = 11;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,0).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 12
        currentLineNumber = 12;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 13
        currentLineNumber = 13;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,1).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 14
        currentLineNumber = 14;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,2).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 15
        currentLineNumber = 15;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 16
        currentLineNumber = 16;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 17
        currentLineNumber = 17;
        reelIndexes = new List<int> ();
        // (0,0),(1,2),(2,2).
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 18
        currentLineNumber = 18;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 19
        currentLineNumber = 19;
        reelIndexes = new List<int> ();
        // (0,0),(1,2),(2,1).
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 20
        currentLineNumber = 20;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 21
        currentLineNumber = 21;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,0).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 22
        currentLineNumber = 22;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 23
        currentLineNumber = 23;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,1).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 24
        currentLineNumber = 24;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 25
        currentLineNumber = 25;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,2).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 26
        currentLineNumber = 26;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (0);

        // This fills the 27th and last slot, and the last of the row combinations.
        this.setLine (currentLineNumber, reelIndexes);
    }
    /// <summary>
    /// Configures the line definitions for a 4x4x4x3x2 slot machine
    /// </summary>
    private void buildLinesFor4x4x4x3x2Machine ()
    {
        //We have 25 lines defined
        this.lines = new Vector2[25][];

        //Line 0
        int currentLineNumber = 0;
        // In the lists below, reels 0 to 2 use rows 0 to 3, reel 3 never goes past row 2, and reel
        // 4 never past row 1. A new line must stay inside those limits, because setLine does not
        // check rows.
        List<int> reelIndexes = new List<int> ();
        // Line 0 is not the same index across all reels: it is row 1 on reels 0 to 3 and row 0 on
        // reel 4.
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        // Stores lines[0] = (0,1),(1,1),(2,1),(3,1),(4,0).
        this.setLine (currentLineNumber, reelIndexes);

        //Line 1      
        currentLineNumber = 1;
        reelIndexes = new List<int> ();
        // (0,2),(1,2),(2,2),(3,1),(4,1). The index falls from 2 to 1 at reel 3, which keeps reels
        // 3 and 4 within their smaller ranges.
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 2
        currentLineNumber = 2;
        reelIndexes = new List<int> ();
        // Row 0 on every reel. Reel 4 only uses rows 0 and 1, so only indexes 0 and 1 can appear
        // straight across all five reels.
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 3
        currentLineNumber = 3;
        // Becomes (0,3),(1,3),(2,3),(3,2),(4,1): each reel's highest index that appears in this
        // set.
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 4
        currentLineNumber = 4;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,3),(3,2),(4,1). Reel 2 reaches row 3 and the line comes back to row 1 on
        // reel 4.
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 5
        currentLineNumber = 5;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,0),(3,0),(4,0).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 6
        currentLineNumber = 6;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,1),(3,1),(4,1).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 7
        currentLineNumber = 7;
        reelIndexes = new List<int> ();
        // A diagonal: (0,3),(1,3),(2,2),(3,1),(4,0). From reel 1 to reel 4 the index drops by one
        // per reel, and each reel is at or under its limit.
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 8
        currentLineNumber = 8;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,0),(3,0),(4,0).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 9
        currentLineNumber = 9;
        reelIndexes = new List<int> ();
        // (0,2),(1,3),(2,3),(3,2),(4,1).
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 10
        currentLineNumber = 10;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,2),(3,2),(4,1).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 11
        currentLineNumber = 11;
        reelIndexes = new List<int> ();
        // (0,3),(1,2),(2,1),(3,0),(4,0).
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 12
        currentLineNumber = 12;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,1),(3,2),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 13
        currentLineNumber = 13;
        reelIndexes = new List<int> ();
        // (0,2),(1,3),(2,2),(3,0),(4,0), with a two-row jump between reels 2 and 3.
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 14
        currentLineNumber = 14;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,0),(3,0),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 15
        currentLineNumber = 15;
        reelIndexes = new List<int> ();
        // (0,3),(1,2),(2,3),(3,2),(4,1). Every reel here is at its highest used index except reel
        // 1, which is one below.
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 16
        currentLineNumber = 16;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,1),(3,0),(4,0).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 17
        currentLineNumber = 17;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,2),(3,2),(4,1).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 18
        currentLineNumber = 18;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,1),(3,1),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 19
        currentLineNumber = 19;
        reelIndexes = new List<int> ();
        // (0,3),(1,2),(2,2),(3,1),(4,1).
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 20
        currentLineNumber = 20;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,2),(3,2),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 21
        currentLineNumber = 21;
        reelIndexes = new List<int> ();
        // (0,2),(1,2),(2,1),(3,0),(4,0).
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 22
        currentLineNumber = 22;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,0),(3,0),(4,0).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 23
        currentLineNumber = 23;
        reelIndexes = new List<int> ();
        // (0,2),(1,2),(2,3),(3,2),(4,1).
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 24
        currentLineNumber = 24;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,1),(3,1),(4,0).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        // Slot 24 is the last of the 25 allocated.
        this.setLine (currentLineNumber, reelIndexes);
    }

    /// <summary>
    /// Configures the line definitions for a 3x4x4x4x3 slot machine
    /// </summary>
    private void buildLinesFor3x4x4x4x3Machine ()
    {	
        //We have 25 lines defined
        this.lines = new Vector2[25][];

        //Line 0     
        int currentLineNumber = 0;
        // In the lists below, reels 0 and 4 stay in rows 0 to 2 while reels 1 to 3 use rows 0 to
        // 3. A new line must respect those ranges.
        List<int> reelIndexes = new List<int> ();
        // Row 1 on all five reels.
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 1      
        currentLineNumber = 1;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 2       
        currentLineNumber = 2;
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 3     
        currentLineNumber = 3;
        // Rows 3 appear only on the middle three reels; reels 0 and 4 use row 2 at the same edge:
        // (0,2),(1,3),(2,3),(3,3),(4,2).
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 4      
        currentLineNumber = 4;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,0),(3,0),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 5    
        currentLineNumber = 5;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,3),(3,2),(4,1). Reel 2 reaches row 3, which only reels 1 to 3 use.
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 6     
        currentLineNumber = 6;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,0),(3,1),(4,2).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 7      
        currentLineNumber = 7;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,1),(3,2),(4,2).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 8       
        currentLineNumber = 8;
        reelIndexes = new List<int> ();
        // (0,2),(1,2),(2,1),(3,0),(4,0).
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 9     
        currentLineNumber = 9;
        reelIndexes = new List<int> ();
        // (0,0),(1,2),(2,1),(3,0),(4,1). This line is not symmetric around reel 2.
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 10      
        currentLineNumber = 10;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,2),(3,3),(4,2). Reel 3 reaches row 3 and reel 4 comes back to its own
        // limit of 2.
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 11      
        currentLineNumber = 11;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,1),(3,2),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 12       
        currentLineNumber = 12;
        reelIndexes = new List<int> ();
        // (0,2),(1,3),(2,2),(3,1),(4,2).
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 13      
        currentLineNumber = 13;
        reelIndexes = new List<int> ();
        // Alternates rows 0 and 1: (0,0),(1,1),(2,0),(3,1),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 14     
        currentLineNumber = 14;
        reelIndexes = new List<int> ();
        // (0,2),(1,3),(2,2),(3,3),(4,2). Row 3 appears only on reels 1 and 3.
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 15       
        currentLineNumber = 15;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,1),(3,0),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 16       
        currentLineNumber = 16;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,2),(3,3),(4,2).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 17        
        currentLineNumber = 17;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,1),(3,1),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 18       
        currentLineNumber = 18;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,1),(3,1),(4,2).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 19      
        currentLineNumber = 19;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,2),(3,3),(4,2).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 20       
        currentLineNumber = 20;
        reelIndexes = new List<int> ();
        // (0,2),(1,2),(2,1),(3,0),(4,1).
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 21        
        currentLineNumber = 21;
        reelIndexes = new List<int> ();
        // Row 1 everywhere except reel 2, which is on row 0.
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 22       
        currentLineNumber = 22;
        reelIndexes = new List<int> ();
        // Row 2 everywhere except reel 2, which is on row 3.
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 23       
        currentLineNumber = 23;
        reelIndexes = new List<int> ();
        // Becomes (0,1),(1,3),(2,0),(3,3),(4,1). Reel 2 jumps across the whole height between
        // reels 1 and 3.
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 24     
        currentLineNumber = 24;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        // Slot 24 is the last of the 25 allocated.
        this.setLine (currentLineNumber, reelIndexes);
    }

    /// <summary>
    /// Configures the line definitions for a 6x4 slot machine
    /// </summary>
    private void buildLinesFor6x4Machine ()
    {
        //We have 80 lines defined
        this.lines = new Vector2[80][];
        
        //Line 0
        int currentLineNumber = 0;
        // Every list in this method has six entries, one per reel, with rows 0 to 3. Lines 0 to 3
        // are the straight rows in the order 1, 2, 0, 3.
        List<int> reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        // The sixth Add is reel 5, so every line in this set is stored as six points with x from 0
        // to 5.
        reelIndexes.Add (1);
        
        this.setLine (currentLineNumber, reelIndexes);

        //Line 1
        currentLineNumber = 1;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 2
        currentLineNumber = 2;
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 3
        currentLineNumber = 3;
        reelIndexes = new List<int> ();
        // Row 3, the highest index in this set, on all six reels.
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 4
        currentLineNumber = 4;
        // A V over six reels: (0,0),(1,1),(2,2),(3,2),(4,1),(5,0). The two middle reels share the
        // lowest point.
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 5
        currentLineNumber = 5;
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 6
        currentLineNumber = 6;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,3),(3,3),(4,2),(5,1).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        
        this.setLine (currentLineNumber, reelIndexes);

        //Line 7
        currentLineNumber = 7;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,0),(3,0),(4,1),(5,2).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        
        this.setLine (currentLineNumber, reelIndexes);

        //Line 8
        currentLineNumber = 8;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,0),(3,0),(4,1),(5,0).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 9
        currentLineNumber = 9;
        reelIndexes = new List<int> ();
        // (0,3),(1,2),(2,3),(3,3),(4,2),(5,3).
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 10
        currentLineNumber = 10;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,1),(3,1),(4,0),(5,1).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 11
        currentLineNumber = 11;
        reelIndexes = new List<int> ();
        // (0,2),(1,3),(2,2),(3,2),(4,3),(5,2).
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);
                                
        //Line 12
        currentLineNumber = 12;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,1),(3,1),(4,2),(5,1).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 13
        currentLineNumber = 13;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,2),(3,2),(4,1),(5,2).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 14
        currentLineNumber = 14;
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 15
        currentLineNumber = 15;
        reelIndexes = new List<int> ();
        // (0,3),(1,3),(2,2),(3,2),(4,3),(5,3).
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 16
        currentLineNumber = 16;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,2),(3,2),(4,1),(5,1).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 17
        currentLineNumber = 17;
        reelIndexes = new List<int> ();
        // (0,2),(1,2),(2,1),(3,1),(4,2),(5,2).
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 18
        currentLineNumber = 18;
        reelIndexes = new List<int> ();
        // (0,2),(1,2),(2,3),(3,3),(4,2),(5,2).
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 19
        currentLineNumber = 19;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,0),(3,0),(4,1),(5,1).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 20
        currentLineNumber = 20;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 21
        currentLineNumber = 21;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,1),(3,1),(4,1),(5,2).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 22
        currentLineNumber = 22;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,0),(3,0),(4,0),(5,1).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 23
        currentLineNumber = 23;
        reelIndexes = new List<int> ();
        // (0,2),(1,3),(2,3),(3,3),(4,3),(5,2).
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 24
        currentLineNumber = 24;
        reelIndexes = new List<int> ();
        // (0,3),(1,2),(2,2),(3,2),(4,2),(5,3).
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 25
        currentLineNumber = 25;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,1),(3,1),(4,1),(5,0).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 26
        currentLineNumber = 26;
        reelIndexes = new List<int> ();
        // (0,2),(1,0),(2,0),(3,0),(4,0),(5,2). The end reels are two rows from the middle four.
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 27
        currentLineNumber = 27;
        reelIndexes = new List<int> ();
        // (0,1),(1,3),(2,3),(3,3),(4,3),(5,1).
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 28
        currentLineNumber = 28;
        reelIndexes = new List<int> ();
        // (0,3),(1,1),(2,1),(3,1),(4,1),(5,3).
        reelIndexes.Add (3);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 29
        currentLineNumber = 29;
        reelIndexes = new List<int> ();
        // (0,0),(1,2),(2,2),(3,2),(4,2),(5,0).
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 30
        currentLineNumber = 30;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 31
        currentLineNumber = 31;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,3),(3,3),(4,1),(5,1).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 32
        currentLineNumber = 32;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,2),(3,2),(4,0),(5,0).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 33
        currentLineNumber = 33;
        reelIndexes = new List<int> ();
        // (0,3),(1,3),(2,1),(3,1),(4,3),(5,3).
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 34
        currentLineNumber = 34;
        reelIndexes = new List<int> ();
        // (0,3),(1,3),(2,0),(3,0),(4,3),(5,3). The middle two reels sit on the opposite edge from
        // the outer four.
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 35
        currentLineNumber = 35;
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 36
        currentLineNumber = 36;
        // A diagonal that reaches row 0 by reel 3 and stays there:
        // (0,3),(1,2),(2,1),(3,0),(4,0),(5,0).
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 37
        currentLineNumber = 37;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,2),(3,3),(4,3),(5,3).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 38
        currentLineNumber = 38;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,0),(3,1),(4,2),(5,3). It stays flat on the first three reels, then climbs
        // one index per reel.
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 39
        currentLineNumber = 39;
        reelIndexes = new List<int> ();
        // (0,3),(1,3),(2,3),(3,2),(4,1),(5,0).
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 40
        currentLineNumber = 40;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,0),(3,0),(4,0),(5,0).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 41
        currentLineNumber = 41;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,3),(3,3),(4,3),(5,3).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 42
        currentLineNumber = 42;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,0),(3,0),(4,1),(5,2).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 43
        currentLineNumber = 43;
        reelIndexes = new List<int> ();
        // (0,3),(1,3),(2,3),(3,3),(4,2),(5,1).
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 44
        currentLineNumber = 44;
        reelIndexes = new List<int> ();
        // (0,3),(1,2),(2,1),(3,1),(4,1),(5,1).
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 45
        currentLineNumber = 45;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,2),(3,2),(4,2),(5,2).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 46
        currentLineNumber = 46;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,1),(3,1),(4,2),(5,3).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 47
        currentLineNumber = 47;
        reelIndexes = new List<int> ();
        // (0,2),(1,2),(2,2),(3,2),(4,1),(5,0).
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 48
        currentLineNumber = 48;
        reelIndexes = new List<int> ();
        // (0,1),(1,3),(2,0),(3,0),(4,3),(5,1). It is symmetric around the gap between reels 2 and
        // 3, since six reels have no single middle reel.
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 49
        currentLineNumber = 49;
        reelIndexes = new List<int> ();
        // (0,2),(1,0),(2,3),(3,3),(4,0),(5,2).
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 50
        currentLineNumber = 50;
        reelIndexes = new List<int> ();
        // (0,0),(1,3),(2,0),(3,0),(4,3),(5,0).
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 51
        currentLineNumber = 51;
        reelIndexes = new List<int> ();
        // (0,3),(1,0),(2,3),(3,3),(4,0),(5,3).
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 52
        currentLineNumber = 52;
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 53
        currentLineNumber = 53;
        reelIndexes = new List<int> ();
        // Alternates rows 3 and 2.
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 54
        currentLineNumber = 54;
        reelIndexes = new List<int> ();
        // Alternates rows 1 and 2, starting on row 1.
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 55
        currentLineNumber = 55;
        reelIndexes = new List<int> ();
        // Alternates rows 2 and 1, starting on row 2.
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 56
        currentLineNumber = 56;
        reelIndexes = new List<int> ();
        // Alternates rows 2 and 3.
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 57
        currentLineNumber = 57;
        reelIndexes = new List<int> ();
        // Alternates rows 1 and 0.
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 58
        currentLineNumber = 58;
        reelIndexes = new List<int> ();
        // Alternates rows 0 and 2, a two-row jump at each step.
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 59
        currentLineNumber = 59;
        reelIndexes = new List<int> ();
        // Alternates rows 3 and 1.
        reelIndexes.Add (3);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 60
        currentLineNumber = 60;
        reelIndexes = new List<int> ();
        // Alternates rows 1 and 3.
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (1);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 61
        currentLineNumber = 61;
        reelIndexes = new List<int> ();
        // Alternates rows 2 and 0.
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 62
        currentLineNumber = 62;
        reelIndexes = new List<int> ();
        // Alternates rows 0 and 3, the full height at every step.
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 63
        currentLineNumber = 63;
        reelIndexes = new List<int> ();
        // Alternates rows 3 and 0.
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 64
        currentLineNumber = 64;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,2),(3,3),(4,2),(5,1). It reaches row 3 on reel 3, then comes back.
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 65
        currentLineNumber = 65;
        reelIndexes = new List<int> ();
        // (0,3),(1,2),(2,1),(3,0),(4,1),(5,2).
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 66
        currentLineNumber = 66;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,3),(3,2),(4,1),(5,0).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 67
        currentLineNumber = 67;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,0),(3,1),(4,2),(5,3).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 68
        currentLineNumber = 68;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,0),(3,1),(4,2),(5,3).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 69
        currentLineNumber = 69;
        reelIndexes = new List<int> ();
        // (0,3),(1,2),(2,3),(3,2),(4,1),(5,0).
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 70
        currentLineNumber = 70;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,1),(3,0),(4,1),(5,2).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 71
        currentLineNumber = 71;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,2),(3,3),(4,2),(5,1).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 72
        currentLineNumber = 72;
        reelIndexes = new List<int> ();
        // (0,0),(1,3),(2,3),(3,3),(4,3),(5,0).
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 73
        currentLineNumber = 73;
        reelIndexes = new List<int> ();
        // (0,3),(1,0),(2,0),(3,0),(4,0),(5,1). It starts on row 3 and ends on row 1.
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 74
        currentLineNumber = 74;
        reelIndexes = new List<int> ();
        // (0,2),(1,3),(2,0),(3,0),(4,3),(5,2).
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 75
        currentLineNumber = 75;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,3),(3,3),(4,0),(5,1).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 76
        currentLineNumber = 76;
        reelIndexes = new List<int> ();
        // (0,0),(1,2),(2,3),(3,3),(4,2),(5,0).
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 77
        currentLineNumber = 77;
        reelIndexes = new List<int> ();
        // (0,3),(1,1),(2,0),(3,0),(4,1),(5,3).
        reelIndexes.Add (3);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 78
        currentLineNumber = 78;
        // Not symmetric: (0,1),(1,3),(2,0),(3,3),(4,0),(5,2).
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 79
        currentLineNumber = 79;
        // Line 79 is the last of the 80 slots allocated above.
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (1);

        // After this call the 80 slots are full, so the constructor's check compares 80 lines
        // against 100 colors and does not log.
        this.setLine (currentLineNumber, reelIndexes);
    }

    /// <summary>
    /// Configures the line definitions for a 3x3x3x7x7x7 slot machine
    /// </summary>
    private void buildLinesFor3x3x3x7x7x7Machine ()
    {
        //We have 100 lines defined
        this.lines = new Vector2[100][];

        //Line 0
        int currentLineNumber = 0;
        // Six entries per line. Reels 0 to 2 only ever use rows 0 to 2, while reels 3 to 5 use
        // rows 0 to 6. Line 0 is row 0 on every reel.
        List<int> reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        // The sixth Add is reel 5. In every list the three reels with the larger range are the
        // last three entries.
        reelIndexes.Add (0);

        // Stores lines[0] = (0,0),(1,0),(2,0),(3,0),(4,0),(5,0).
        this.setLine (currentLineNumber, reelIndexes);

        //Line 1
        currentLineNumber = 1;
        // This line uses the highest index on each reel: 2 on the first three reels and 6 on the
        // last three. The same index number is not the same position on both groups.
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (6);
        reelIndexes.Add (6);
        reelIndexes.Add (6);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 2
        currentLineNumber = 2;
        // Row 1 on all six reels, which keeps the last three reels near index 0 of their 0 to 6
        // range.
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 3
        currentLineNumber = 3;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,0),(3,1),(4,0),(5,1). It alternates rows 0 and 1 across both groups of
        // reels.
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 4
        currentLineNumber = 4;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,2),(3,5),(4,6),(5,5). Each group stays within the two highest indexes of
        // its own range.
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (5);
        reelIndexes.Add (6);
        reelIndexes.Add (5);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 5
        currentLineNumber = 5;
        reelIndexes = new List<int> ();
        // (0,0),(1,2),(2,1),(3,2),(4,1),(5,0). Here the last three reels stay within rows 0 to 2.
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 6
        currentLineNumber = 6;
        reelIndexes = new List<int> ();
        // (0,0),(1,2),(2,2),(3,6),(4,4),(5,4).
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (6);
        reelIndexes.Add (4);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 7
        currentLineNumber = 7;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,2),(3,6),(4,6),(5,6). The first three reels step through rows 0 to 2, and
        // the last three stay on row 6.
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (6);
        reelIndexes.Add (6);
        reelIndexes.Add (6);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 8
        currentLineNumber = 8;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,0),(3,0),(4,0),(5,0).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 9
        currentLineNumber = 9;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,1),(3,2),(4,3),(5,2).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 10
        currentLineNumber = 10;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,1),(3,4),(4,3),(5,4).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 11
        currentLineNumber = 11;
        reelIndexes = new List<int> ();
        // (0,2),(1,0),(2,2),(3,0),(4,2),(5,0). It alternates rows 2 and 0 across all six reels.
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 12
        currentLineNumber = 12;
        reelIndexes = new List<int> ();
        // (0,0),(1,2),(2,0),(3,6),(4,4),(5,6).
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (6);
        reelIndexes.Add (4);
        reelIndexes.Add (6);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 13
        currentLineNumber = 13;
        // Becomes (0,0),(1,0),(2,1),(3,4),(4,5),(5,6). The step from reel 2 to reel 3 crosses from
        // the short group's range into the tall group's range.
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (4);
        reelIndexes.Add (5);
        reelIndexes.Add (6);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 14
        currentLineNumber = 14;
        reelIndexes = new List<int> ();
        // (0,2),(1,2),(2,1),(3,2),(4,1),(5,0).
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 15
        currentLineNumber = 15;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,0),(3,0),(4,0),(5,0).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 16
        currentLineNumber = 16;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,2),(3,6),(4,6),(5,6).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (6);
        reelIndexes.Add (6);
        reelIndexes.Add (6);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 17
        currentLineNumber = 17;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,1),(3,3),(4,3),(5,2).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 18
        currentLineNumber = 18;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,1),(3,3),(4,3),(5,4).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 19
        currentLineNumber = 19;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,2),(3,5),(4,6),(5,6).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (5);
        reelIndexes.Add (6);
        reelIndexes.Add (6);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 20
        currentLineNumber = 20;
        reelIndexes = new List<int> ();
        // Row 0 on the first three reels and row 1 on the last three:
        // (0,0),(1,0),(2,0),(3,1),(4,1),(5,1).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 21
        currentLineNumber = 21;
        reelIndexes = new List<int> ();
        // (0,2),(1,2),(2,2),(3,5),(4,5),(5,5).
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (5);
        reelIndexes.Add (5);
        reelIndexes.Add (5);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 22
        currentLineNumber = 22;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,1),(3,2),(4,2),(5,2).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 23
        currentLineNumber = 23;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,0),(3,3),(4,4),(5,5). The last three reels climb one index per reel.
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (5);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 24
        currentLineNumber = 24;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,2),(3,3),(4,2),(5,1).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 25
        currentLineNumber = 25;
        reelIndexes = new List<int> ();
        // (0,2),(1,0),(2,1),(3,4),(4,5),(5,6).
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (4);
        reelIndexes.Add (5);
        reelIndexes.Add (6);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 26
        currentLineNumber = 26;
        reelIndexes = new List<int> ();
        // (0,2),(1,0),(2,0),(3,0),(4,2),(5,2).
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 27
        currentLineNumber = 27;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,2),(3,5),(4,6),(5,6).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (5);
        reelIndexes.Add (6);
        reelIndexes.Add (6);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 28
        currentLineNumber = 28;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,0),(3,1),(4,0),(5,0).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 29
        currentLineNumber = 29;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,1),(3,2),(4,1),(5,0).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 30
        currentLineNumber = 30;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,1),(3,4),(4,5),(5,6).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (4);
        reelIndexes.Add (5);
        reelIndexes.Add (6);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 31
        currentLineNumber = 31;
        reelIndexes = new List<int> ();
        // (0,2),(1,2),(2,0),(3,2),(4,0),(5,0).
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 32
        currentLineNumber = 32;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,2),(3,4),(4,6),(5,6). On reels 2 to 4 the index rises two at a time.
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (4);
        reelIndexes.Add (6);
        reelIndexes.Add (6);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 33
        currentLineNumber = 33;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,1),(3,2),(4,1),(5,0).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 34
        currentLineNumber = 34;
        reelIndexes = new List<int> ();
        // (0,2),(1,2),(2,1),(3,4),(4,5),(5,6).
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (4);
        reelIndexes.Add (5);
        reelIndexes.Add (6);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 35
        currentLineNumber = 35;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,0),(3,2),(4,1),(5,1).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 36
        currentLineNumber = 36;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,2),(3,4),(4,5),(5,5).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (4);
        reelIndexes.Add (5);
        reelIndexes.Add (5);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 37
        currentLineNumber = 37;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,1),(3,4),(4,4),(5,5).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (5);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 38
        currentLineNumber = 38;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,1),(3,2),(4,2),(5,1).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 39
        currentLineNumber = 39;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,2),(3,3),(4,4),(5,4).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 40
        currentLineNumber = 40;
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 41
        currentLineNumber = 41;
        reelIndexes = new List<int> ();
        // (0,2),(1,2),(2,2),(3,4),(4,4),(5,4).
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 42
        currentLineNumber = 42;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,1),(3,3),(4,3),(5,3).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 43
        currentLineNumber = 43;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,0),(3,3),(4,2),(5,3).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 44
        currentLineNumber = 44;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,2),(3,3),(4,4),(5,3).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 45
        currentLineNumber = 45;
        reelIndexes = new List<int> ();
        // (0,2),(1,0),(2,1),(3,2),(4,1),(5,2).
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 46
        currentLineNumber = 46;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,0),(3,1),(4,0),(5,1).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 47
        currentLineNumber = 47;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,2),(3,6),(4,5),(5,4). After reel 2, the last three reels start at row 6
        // and come back one index per reel.
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (6);
        reelIndexes.Add (5);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 48
        currentLineNumber = 48;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,0),(3,0),(4,1),(5,2), with its lowest indexes on reels 2 and 3.
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 49
        currentLineNumber = 49;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,1),(3,4),(4,5),(5,6).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (4);
        reelIndexes.Add (5);
        reelIndexes.Add (6);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 50
        currentLineNumber = 50;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,1),(3,2),(4,1),(5,0).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 51
        currentLineNumber = 51;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,0),(3,2),(4,4),(5,3).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (4);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 52
        currentLineNumber = 52;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,2),(3,4),(4,2),(5,3).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (4);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 53
        currentLineNumber = 53;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,1),(3,3),(4,3),(5,3).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 54
        currentLineNumber = 54;
        reelIndexes = new List<int> ();
        // (0,2),(1,2),(2,1),(3,3),(4,3),(5,3).
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 55
        currentLineNumber = 55;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,0),(3,2),(4,3),(5,3).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 56
        currentLineNumber = 56;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,2),(3,4),(4,3),(5,3).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 57
        currentLineNumber = 57;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,1),(3,2),(4,2),(5,3).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 58
        currentLineNumber = 58;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,1),(3,4),(4,4),(5,3).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 59
        currentLineNumber = 59;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,0),(3,3),(4,2),(5,2).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 60
        currentLineNumber = 60;
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 61
        currentLineNumber = 61;
        reelIndexes = new List<int> ();
        // (0,2),(1,2),(2,2),(3,3),(4,3),(5,3).
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 62
        currentLineNumber = 62;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,1),(3,4),(4,4),(5,4).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 63
        currentLineNumber = 63;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,0),(3,1),(4,2),(5,1).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 64
        currentLineNumber = 64;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,2),(3,5),(4,4),(5,5).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (5);
        reelIndexes.Add (4);
        reelIndexes.Add (5);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 65
        currentLineNumber = 65;
        reelIndexes = new List<int> ();
        // (0,0),(1,2),(2,1),(3,4),(4,5),(5,4).
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (4);
        reelIndexes.Add (5);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 66
        currentLineNumber = 66;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,2),(3,5),(4,6),(5,5).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (5);
        reelIndexes.Add (6);
        reelIndexes.Add (5);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 67
        currentLineNumber = 67;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,2),(3,5),(4,4),(5,3).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (5);
        reelIndexes.Add (4);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 68
        currentLineNumber = 68;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,0),(3,1),(4,2),(5,3).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 69
        currentLineNumber = 69;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,1),(3,4),(4,3),(5,4).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 70
        currentLineNumber = 70;
        reelIndexes = new List<int> ();
        // Alternates rows 1 and 2 across all six reels.
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 71
        currentLineNumber = 71;
        reelIndexes = new List<int> ();
        // (0,2),(1,0),(2,2),(3,2),(4,4),(5,2).
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (4);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 72
        currentLineNumber = 72;
        reelIndexes = new List<int> ();
        // (0,0),(1,2),(2,0),(3,4),(4,2),(5,4).
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (4);
        reelIndexes.Add (2);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 73
        currentLineNumber = 73;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,1),(3,3),(4,4),(5,4).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 74
        currentLineNumber = 74;
        reelIndexes = new List<int> ();
        // (0,2),(1,2),(2,1),(3,3),(4,2),(5,2).
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 75
        currentLineNumber = 75;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,0),(3,3),(4,4),(5,5).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (5);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 76
        currentLineNumber = 76;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,2),(3,3),(4,2),(5,1).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 77
        currentLineNumber = 77;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,1),(3,4),(4,5),(5,6).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (4);
        reelIndexes.Add (5);
        reelIndexes.Add (6);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 78
        currentLineNumber = 78;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,1),(3,2),(4,1),(5,0).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 79
        currentLineNumber = 79;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,0),(3,1),(4,0),(5,0).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 80
        currentLineNumber = 80;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,0),(3,4),(4,4),(5,4).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 81
        currentLineNumber = 81;
        reelIndexes = new List<int> ();
        // Row 2 on all six reels. That is the last index of the first three reels but only the
        // third of seven on the last three.
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 82
        currentLineNumber = 82;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,1),(3,5),(4,5),(5,5).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (5);
        reelIndexes.Add (5);
        reelIndexes.Add (5);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 83
        currentLineNumber = 83;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,0),(3,3),(4,4),(5,3).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 84
        currentLineNumber = 84;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,2),(3,4),(4,3),(5,4).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 85
        currentLineNumber = 85;
        reelIndexes = new List<int> ();
        // (0,0),(1,2),(2,2),(3,4),(4,4),(5,2).
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 86
        currentLineNumber = 86;
        reelIndexes = new List<int> ();
        // (0,2),(1,0),(2,0),(3,2),(4,2),(5,4).
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 87
        currentLineNumber = 87;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,2),(3,3),(4,2),(5,1).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 88
        currentLineNumber = 88;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,0),(3,3),(4,4),(5,5).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (5);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 89
        currentLineNumber = 89;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,1),(3,3),(4,2),(5,3).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 90
        currentLineNumber = 90;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,1),(3,3),(4,4),(5,3).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 91
        currentLineNumber = 91;
        reelIndexes = new List<int> ();
        // (0,2),(1,2),(2,0),(3,2),(4,4),(5,4).
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (4);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 92
        currentLineNumber = 92;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,2),(3,4),(4,2),(5,2).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (4);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 93
        currentLineNumber = 93;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,2),(3,3),(4,2),(5,1).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 94
        currentLineNumber = 94;
        reelIndexes = new List<int> ();
        // (0,2),(1,2),(2,0),(3,3),(4,4),(5,5).
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (5);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 95
        currentLineNumber = 95;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,0),(3,1),(4,0),(5,0).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 96
        currentLineNumber = 96;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,2),(3,5),(4,6),(5,6).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (5);
        reelIndexes.Add (6);
        reelIndexes.Add (6);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 97
        currentLineNumber = 97;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,1),(3,2),(4,1),(5,0).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 98
        currentLineNumber = 98;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,1),(3,4),(4,5),(5,6).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (4);
        reelIndexes.Add (5);
        reelIndexes.Add (6);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 99
        currentLineNumber = 99;
        reelIndexes = new List<int> ();
        // Becomes (0,0),(1,2),(2,0),(3,6),(4,0),(5,6): the tall reels alternate between their
        // first and last rows.
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (6);
        reelIndexes.Add (0);
        reelIndexes.Add (6);

        // With slot 99 filled, this table has exactly as many lines as there are colors, like the
        // 3x5 table.
        this.setLine (currentLineNumber, reelIndexes);
    }

    /// <summary>
    /// Configures the line definitions for a 6x5 slot machine
    /// </summary>
    private void buildLinesFor6x5Machine ()
    {
        //We have 50 lines defined
        this.lines = new Vector2[50][];

        //Line 0
        int currentLineNumber = 0;
        // Five entries per line, with rows 0 to 5. The straight rows are lines 0 to 3 (rows 1, 2,
        // 0, 3), line 25 (row 4) and line 39 (row 5).
        List<int> reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        // The fifth Add is reel 4. This set has five reels even though its rows go up to 5.
        reelIndexes.Add (1);        

        // lines[0] is row 1, so here too the first line is not row 0.
        this.setLine (currentLineNumber, reelIndexes);

        //Line 1
        currentLineNumber = 1;
        // Apart from lines 12 and 17, lines 0 to 24 repeat the 4x5 lines with the same numbers. A
        // change made to one set is not carried to the other.
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 2
        currentLineNumber = 2;
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 3
        currentLineNumber = 3;
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 4
        currentLineNumber = 4;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 5
        currentLineNumber = 5;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,0),(3,1),(4,2).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 6
        currentLineNumber = 6;
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 7
        currentLineNumber = 7;
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 8
        currentLineNumber = 8;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,0),(3,0),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 9
        currentLineNumber = 9;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 10
        currentLineNumber = 10;
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 11
        currentLineNumber = 11;
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 12
        currentLineNumber = 12;
        // Becomes (0,3),(1,3),(2,4),(3,4),(4,5). It is one of the two lines among the first 25
        // that use rows 4 and 5, which the 4x5 set does not have.
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (5);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 13
        currentLineNumber = 13;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 14
        currentLineNumber = 14;
        reelIndexes = new List<int> ();
        // Alternates rows 0 and 1: (0,0),(1,1),(2,0),(3,1),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 15
        currentLineNumber = 15;
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 16
        currentLineNumber = 16;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,1),(3,0),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 17
        currentLineNumber = 17;
        reelIndexes = new List<int> ();
        // (0,4),(1,4),(2,5),(3,4),(4,4). This is the second early line that uses rows 4 and 5.
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (5);
        reelIndexes.Add (4);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 18
        currentLineNumber = 18;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,1),(3,1),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 19
        currentLineNumber = 19;
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 20
        currentLineNumber = 20;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 21
        currentLineNumber = 21;
        reelIndexes = new List<int> ();
        // (0,2),(1,2),(2,1),(3,0),(4,0).
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 22
        currentLineNumber = 22;
        reelIndexes = new List<int> ();
        // Row 1 everywhere except reel 2, which is on row 0.
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 23
        currentLineNumber = 23;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 24
        currentLineNumber = 24;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 25
        currentLineNumber = 25;
        reelIndexes = new List<int> ();
        // Row 4 on every reel. It is placed at index 25, not next to the other straight rows.
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 26
        currentLineNumber = 26;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 27
        currentLineNumber = 27;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 28
        currentLineNumber = 28;
        reelIndexes = new List<int> ();
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 29
        currentLineNumber = 29;
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 30
        currentLineNumber = 30;
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 31
        currentLineNumber = 31;
        reelIndexes = new List<int> ();
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 32
        currentLineNumber = 32;
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 33
        currentLineNumber = 33;
        reelIndexes = new List<int> ();
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 34
        currentLineNumber = 34;
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (5);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 35
        currentLineNumber = 35;
        reelIndexes = new List<int> ();
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 36
        currentLineNumber = 36;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 37
        currentLineNumber = 37;
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 38
        currentLineNumber = 38;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 39
        currentLineNumber = 39;
        reelIndexes = new List<int> ();
        // Row 5 on every reel, the highest row index in this set.
        reelIndexes.Add (5);
        reelIndexes.Add (5);
        reelIndexes.Add (5);
        reelIndexes.Add (5);
        reelIndexes.Add (5);

        // Row 5 sits at index 39, not next to row 4 at index 25, so the straight rows are spread
        // across the set.
        this.setLine (currentLineNumber, reelIndexes);

        //Line 40
        currentLineNumber = 40;
        reelIndexes = new List<int> ();
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (5);
        reelIndexes.Add (4);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 41
        currentLineNumber = 41;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (5);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 42
        currentLineNumber = 42;
        reelIndexes = new List<int> ();
        reelIndexes.Add (5);
        reelIndexes.Add (5);
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 43
        currentLineNumber = 43;
        reelIndexes = new List<int> ();
        reelIndexes.Add (4);
        reelIndexes.Add (5);
        reelIndexes.Add (5);
        reelIndexes.Add (5);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 44
        currentLineNumber = 44;
        reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (5);
        reelIndexes.Add (5);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 45
        currentLineNumber = 45;
        reelIndexes = new List<int> ();
        reelIndexes.Add (5);
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 46
        currentLineNumber = 46;
        reelIndexes = new List<int> ();
        reelIndexes.Add (4);
        reelIndexes.Add (5);
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (5);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 47
        currentLineNumber = 47;
        reelIndexes = new List<int> ();
        reelIndexes.Add (5);
        reelIndexes.Add (4);
        reelIndexes.Add (5);
        reelIndexes.Add (4);
        reelIndexes.Add (5);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 48
        currentLineNumber = 48;
        reelIndexes = new List<int> ();
        // (0,4),(1,3),(2,4),(3,5),(4,4).
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (5);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 49
        currentLineNumber = 49;
        reelIndexes = new List<int> ();
        reelIndexes.Add (5);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (5);

        this.setLine (currentLineNumber, reelIndexes);
    }
    /// <summary>
    /// Configures the line definitions for a 5x5 slot machine
    /// </summary>
    private void buildLinesFor5x5Machine ()
    {
        //We have 50 lines defined
        this.lines = new Vector2[50][];

        //Line 0
        int currentLineNumber = 0;
        // Rows 0 to 4 on five reels. The straight rows are line 0 (row 2), line 1 (row 3), line 4
        // (row 4), line 7 (row 0) and line 25 (row 1).
        List<int> reelIndexes = new List<int> ();
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        // lines[0] is row 2 here, so color 0 goes to row 2 on this board.
        this.setLine (currentLineNumber, reelIndexes);

        //Line 1
        currentLineNumber = 1;
        reelIndexes = new List<int> ();
        // Row 3 on every reel.
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 2
        currentLineNumber = 2;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,1),(3,0),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 3
        currentLineNumber = 3;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,0),(3,1),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 4
        currentLineNumber = 4;
        reelIndexes = new List<int> ();
        // Row 4, the highest index in this set, on every reel.
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 5
        currentLineNumber = 5;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,2),(3,2),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 6
        currentLineNumber = 6;
        reelIndexes = new List<int> ();
        // (0,3),(1,3),(2,4),(3,3),(4,3).
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 7
        currentLineNumber = 7;
        reelIndexes = new List<int> ();
        // Row 0 on every reel. It sits at index 7, away from the other straight rows.
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 8
        currentLineNumber = 8;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,1),(3,1),(4,2).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 9
        currentLineNumber = 9;
        reelIndexes = new List<int> ();
        // (0,4),(1,4),(2,3),(3,4),(4,4).
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 10
        currentLineNumber = 10;
        reelIndexes = new List<int> ();
        // Alternates rows 0 and 1.
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 11
        currentLineNumber = 11;
        reelIndexes = new List<int> ();
        // (0,2),(1,2),(2,3),(3,2),(4,2).
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 12
        currentLineNumber = 12;
        reelIndexes = new List<int> ();
        // Alternates rows 1 and 0.
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 13
        currentLineNumber = 13;
        reelIndexes = new List<int> ();
        // (0,3),(1,3),(2,2),(3,3),(4,3).
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 14
        currentLineNumber = 14;
        reelIndexes = new List<int> ();
        // Becomes (0,4),(1,4),(2,0),(3,4),(4,4). Reel 2 jumps across the full height from row 4 to
        // row 0.
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (0);
        reelIndexes.Add (4);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 15
        currentLineNumber = 15;
        reelIndexes = new List<int> ();
        // (0,2),(1,3),(2,4),(3,3),(4,2).
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 16
        currentLineNumber = 16;
        reelIndexes = new List<int> ();
        // (0,3),(1,2),(2,2),(3,2),(4,3).
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 17
        currentLineNumber = 17;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,1),(3,1),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 18
        currentLineNumber = 18;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,4),(3,0),(4,1). Reel 2 jumps from row 0 to row 4.
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (4);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 19
        currentLineNumber = 19;
        reelIndexes = new List<int> ();
        // (0,4),(1,4),(2,1),(3,4),(4,4).
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (1);
        reelIndexes.Add (4);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 20
        currentLineNumber = 20;
        reelIndexes = new List<int> ();
        // (0,3),(1,4),(2,4),(3,4),(4,3).
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 21
        currentLineNumber = 21;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,2),(3,1),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 22
        currentLineNumber = 22;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,0),(3,0),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 23
        currentLineNumber = 23;
        reelIndexes = new List<int> ();
        // (0,2),(1,3),(2,3),(3,3),(4,2).
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 24
        currentLineNumber = 24;
        reelIndexes = new List<int> ();
        // (0,4),(1,2),(2,4),(3,2),(4,4), with two-row steps between rows 4 and 2.
        reelIndexes.Add (4);
        reelIndexes.Add (2);
        reelIndexes.Add (4);
        reelIndexes.Add (2);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 25
        currentLineNumber = 25;
        reelIndexes = new List<int> ();
        // Row 1 on every reel. This straight row sits at index 25 rather than with the others.
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 26
        currentLineNumber = 26;
        reelIndexes = new List<int> ();
        // Alternates rows 2 and 3.
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 27
        currentLineNumber = 27;
        reelIndexes = new List<int> ();
        // Alternates rows 3 and 2.
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 28
        currentLineNumber = 28;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,4),(3,0),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (4);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 29
        currentLineNumber = 29;
        reelIndexes = new List<int> ();
        // (0,4),(1,4),(2,2),(3,4),(4,4).
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (2);
        reelIndexes.Add (4);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 30
        currentLineNumber = 30;
        reelIndexes = new List<int> ();
        // (0,2),(1,1),(2,0),(3,1),(4,2).
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 31
        currentLineNumber = 31;
        reelIndexes = new List<int> ();
        // Alternates rows 1 and 2.
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 32
        currentLineNumber = 32;
        reelIndexes = new List<int> ();
        // Alternates rows 3 and 4.
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 33
        currentLineNumber = 33;
        reelIndexes = new List<int> ();
        // Alternates rows 4 and 3.
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 34
        currentLineNumber = 34;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,2),(3,0),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 35
        currentLineNumber = 35;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,0),(3,2),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 36
        currentLineNumber = 36;
        reelIndexes = new List<int> ();
        // (0,4),(1,3),(2,3),(3,3),(4,4).
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 37
        currentLineNumber = 37;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,4),(3,1),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (4);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 38
        currentLineNumber = 38;
        reelIndexes = new List<int> ();
        // (0,2),(1,0),(2,0),(3,0),(4,2).
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 39
        currentLineNumber = 39;
        reelIndexes = new List<int> ();
        // (0,3),(1,4),(2,0),(3,4),(4,3).
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (0);
        reelIndexes.Add (4);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 40
        currentLineNumber = 40;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,2),(3,1),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 41
        currentLineNumber = 41;
        reelIndexes = new List<int> ();
        // (0,2),(1,2),(2,1),(3,2),(4,2).
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 42
        currentLineNumber = 42;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,3),(3,0),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 43
        currentLineNumber = 43;
        reelIndexes = new List<int> ();
        // (0,3),(1,3),(2,0),(3,3),(4,3).
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (3);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 44
        currentLineNumber = 44;
        reelIndexes = new List<int> ();
        // (0,3),(1,4),(2,4),(3,4),(4,4). It is not symmetric, since only reel 0 is off row 4.
        reelIndexes.Add (3);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 45
        currentLineNumber = 45;
        reelIndexes = new List<int> ();
        // (0,4),(1,3),(2,2),(3,3),(4,4).
        reelIndexes.Add (4);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (4);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 46
        currentLineNumber = 46;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,3),(3,2),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 47
        currentLineNumber = 47;
        reelIndexes = new List<int> ();
        // (0,0),(1,4),(2,4),(3,4),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (4);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 48
        currentLineNumber = 48;
        reelIndexes = new List<int> ();
        // (0,2),(1,0),(2,4),(3,0),(4,2).
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (4);
        reelIndexes.Add (0);
        reelIndexes.Add (2);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 49
        currentLineNumber = 49;
        reelIndexes = new List<int> ();
        // Becomes (0,4),(1,1),(2,0),(3,1),(4,3). Unlike most lines in this set, it is not
        // symmetric around reel 2.
        reelIndexes.Add (4);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (3);

        // This sets the 50th and last slot.
        this.setLine (currentLineNumber, reelIndexes);
    }
    /// <summary>
    /// Configures the line definitions for a 2x4x4x4x2 slot machine
    /// </summary>
    private void buildLinesFor2x4x4x4x2Machine ()
    {
        //We have 40 lines defined
        this.lines = new Vector2[40][];

        //Line 0
        int currentLineNumber = 0;
        // In the lists below, reels 0 and 4 stay in rows 0 to 1 while reels 1 to 3 use rows 0 to
        // 3. Line 0 is row 0 on every reel.
        List<int> reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 1
        currentLineNumber = 1;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,1),(3,1),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 2
        currentLineNumber = 2;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,2),(3,2),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 3
        currentLineNumber = 3;
        // Becomes (0,1),(1,3),(2,3),(3,3),(4,1): the last index on each reel, 1 on the outer reels
        // and 3 on the inner ones.
        reelIndexes = new List<int> ();
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 4
        currentLineNumber = 4;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,1),(3,0),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 5
        currentLineNumber = 5;
        reelIndexes = new List<int> ();
        // (0,0),(1,3),(2,2),(3,3),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 6
        currentLineNumber = 6;
        reelIndexes = new List<int> ();
        // Alternates rows 0 and 1.
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 7
        currentLineNumber = 7;
        reelIndexes = new List<int> ();
        // (0,0),(1,2),(2,3),(3,2),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 8
        currentLineNumber = 8;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,2),(3,1),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 9
        currentLineNumber = 9;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,1),(3,2),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 10
        currentLineNumber = 10;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,0),(3,0),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 11
        currentLineNumber = 11;
        reelIndexes = new List<int> ();
        // (0,0),(1,3),(2,3),(3,3),(4,0). The outer reels are on row 0 and the inner three on row
        // 3.
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 12
        currentLineNumber = 12;
        reelIndexes = new List<int> ();
        // Row 1 on every reel, the second straight row.
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 13
        currentLineNumber = 13;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,3),(3,2),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 14
        currentLineNumber = 14;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,2),(3,1),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 15
        currentLineNumber = 15;
        reelIndexes = new List<int> ();
        // (0,0),(1,2),(2,1),(3,2),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 16
        currentLineNumber = 16;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,2),(3,0),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 17
        currentLineNumber = 17;
        reelIndexes = new List<int> ();
        // (0,1),(1,3),(2,2),(3,3),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 18
        currentLineNumber = 18;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,3),(3,1),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 19
        currentLineNumber = 19;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,3),(3,0),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 20
        currentLineNumber = 20;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,3),(3,0),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 21
        currentLineNumber = 21;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,3),(3,1),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (1);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 22
        currentLineNumber = 22;
        reelIndexes = new List<int> ();
        // (0,1),(1,0),(2,2),(3,0),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 23
        currentLineNumber = 23;
        reelIndexes = new List<int> ();
        // (0,1),(1,3),(2,1),(3,3),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 24
        currentLineNumber = 24;
        reelIndexes = new List<int> ();
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 25
        currentLineNumber = 25;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,0),(3,3),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 26
        currentLineNumber = 26;
        reelIndexes = new List<int> ();
        // (0,1),(1,3),(2,2),(3,0),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 27
        currentLineNumber = 27;
        reelIndexes = new List<int> ();
        // (0,0),(1,2),(2,1),(3,3),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 28
        currentLineNumber = 28;
        reelIndexes = new List<int> ();
        // (0,0),(1,2),(2,3),(3,3),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 29
        currentLineNumber = 29;
        reelIndexes = new List<int> ();
        // (0,1),(1,3),(2,3),(3,1),(4,0).
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 30
        currentLineNumber = 30;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,0),(3,3),(4,1).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 31
        currentLineNumber = 31;
        reelIndexes = new List<int> ();
        // (0,0),(1,3),(2,3),(3,0),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 32
        currentLineNumber = 32;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,2),(3,0),(4,0).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 33
        currentLineNumber = 33;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,1),(3,3),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 34
        currentLineNumber = 34;
        reelIndexes = new List<int> ();
        // (0,0),(1,1),(2,1),(3,0),(4,1).
        reelIndexes.Add (0);
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 35
        currentLineNumber = 35;
        reelIndexes = new List<int> ();
        // (0,1),(1,2),(2,0),(3,0),(4,1).
        reelIndexes.Add (1);
        reelIndexes.Add (2);
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 36
        currentLineNumber = 36;
        reelIndexes = new List<int> ();
        // (0,1),(1,1),(2,3),(3,1),(4,0).
        reelIndexes.Add (1);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (1);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 37
        currentLineNumber = 37;
        reelIndexes = new List<int> ();
        // (0,0),(1,2),(2,3),(3,3),(4,1).
        reelIndexes.Add (0);
        reelIndexes.Add (2);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (1);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 38
        currentLineNumber = 38;
        reelIndexes = new List<int> ();
        // (0,0),(1,0),(2,3),(3,3),(4,0).
        reelIndexes.Add (0);
        reelIndexes.Add (0);
        reelIndexes.Add (3);
        reelIndexes.Add (3);
        reelIndexes.Add (0);

        this.setLine (currentLineNumber, reelIndexes);

        //Line 39
        currentLineNumber = 39;
        // Line 39 is the last of the 40 slots allocated above.
        reelIndexes = new List<int> ();
        // (0,1),(1,3),(2,1),(3,3),(4,0).
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (1);
        reelIndexes.Add (3);
        reelIndexes.Add (0);

        // With this call all 40 slots are set.
        this.setLine (currentLineNumber, reelIndexes);
    }
    /// <summary>
    /// Stores line lineNumber as one Vector2 per reel. x is the position in the list, which is the
    /// reel index, and y is the row. Example: lineNumber 3 with {0,1,2,1,0} gives lines[3] =
    /// (0,0),(1,1),(2,2),(3,1),(4,0).
    /// </summary>
    private void setLine (int lineNumber, List<int> reelIndexes)
    {
        // lines must already be allocated, and lineNumber must be from 0 to lines.Length - 1,
        // otherwise this throws. Any line already in that slot is replaced. An empty list stores
        // an empty array. The list's values are copied; the list itself is not kept.
        this.lines [lineNumber] = new Vector2[reelIndexes.Count];
        // The loop bound is the list's own Count, so a list with six values makes a six-point
        // line. Nothing forces every line of one table to the same length; a block with an extra
        // or missing Add would simply store a longer or shorter line.
        for (int i = 0; i < reelIndexes.Count; i++)
        {
            // Rows are not checked against how many rows a reel has, so every builder list must
            // keep its values in range. The small whole numbers are stored exactly as floats.
            this.lines [lineNumber] [i] = new Vector2 (i, reelIndexes [i]);
        }
    }

    /// <summary>
    /// Converts 0 to 255 channel values into the 0 to 1 floats that Color uses. Example: (255, 150,
    /// 0) becomes about (1, 0.588, 0, 1). Nothing is clamped, so 300 would give about 1.18.
    /// </summary>
    private Color setColor (int r, int g, int b)
    {
        // The initializer starts from a default Color, which is all zero, so alpha has to be set
        // to 1 here. Otherwise every line color would be fully transparent.
        return new Color{ r = r / 255f, g = g / 255f, b = b / 255f, a = 1 };
    }
}
