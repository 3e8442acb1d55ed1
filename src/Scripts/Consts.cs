/*
 * Builds a fixed table of 2D points once, when the nested BUTTON_PATHS class is first used, and
 * stores it in the static THE_PATH. The table has three levels: THE_PATH[g][p][k] is point k of
 * sequence p in group g. The four groups hold 15, 11, 25 and 19 sequences, 70 in all. Each
 * sequence moves only in horizontal and vertical steps, because every point shares its x or its y
 * with the point before it. Every reader gets the same mutable List instances, so a change made
 * through THE_PATH is seen by all later readers.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Consts
{
    public static partial class BUTTON_PATHS
    {
        /// <summary>
        /// C# runs this static constructor once per application domain, before the first access to
        /// any static member of BUTTON_PATHS. Because the constructor is written out explicitly,
        /// the type is not marked beforefieldinit, so THE_PATH is filled before any code can read
        /// it. If anything here throws, the runtime raises a TypeInitializationException, and every
        /// later use of BUTTON_PATHS throws again. Any edit to the table must therefore still build
        /// without a runtime failure, or the whole class becomes unusable.
        /// </summary>
        static BUTTON_PATHS()
        {
            // The nested collection initializer builds the whole table as a new object graph, and
            // THE_PATH is assigned only after that graph is complete. The only key to a group or a
            // sequence is its position. Inserting or removing an entry shifts the index of every
            // entry after it, so code that stores such indexes would then reach a different
            // sequence. No sequence in the table is empty: lengths run from 2 to 12 points. That
            // means reading [0] or [Count - 1] of any sequence stays in range for this data.
            THE_PATH =
                    new List<List<List<Vector2>>>
                    {
                            new List<List<Vector2>>
                            {
                                    // The point sequences share one layout. The first point's y
                                    // ends in .99, and its x equals the second point's x, so the
                                    // first step always goes straight down. Here, (136.5, 46.99)
                                    // to (136.5, 46.5) is a drop of 0.49. Interior points sit on
                                    // .5 values in both coordinates. The last point keeps the
                                    // previous x and stops 0.4 short of the next .5 value in its
                                    // direction of travel. For example, 47.5 goes down to 46.9,
                                    // and in other sequences 77.5 goes up to 78.1.
                                    new List<Vector2>()
                                    {
                                            // This sequence traced step by step: down 0.49 to
                                            // (136.5, 46.5), right 3 to x 139.5, then up 3 to y
                                            // 49.5. Next it goes left 9 to x 130.5, then
                                            // alternates one-unit drops and one-unit left steps to
                                            // (129.5, 47.5). It then goes left 2 to x 127.5 and
                                            // ends with a drop of 0.6 to 46.9. Any point added or
                                            // moved here must keep x or y equal to its
                                            // neighbour's. Otherwise it breaks the
                                            // horizontal-and-vertical-only pattern that holds for
                                            // every sequence in the table.
                                            new Vector2(136.5f, 46.99f),
                                            new Vector2(136.5f, 46.5f),
                                            new Vector2(139.5f, 46.5f),
                                            new Vector2(139.5f, 49.5f),
                                            new Vector2(130.5f, 49.5f),
                                            new Vector2(130.5f, 48.5f),
                                            new Vector2(129.5f, 48.5f),
                                            new Vector2(129.5f, 47.5f),
                                            new Vector2(127.5f, 47.5f),
                                            new Vector2(127.5f, 46.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(28.5f, 49.99f),
                                            new Vector2(28.5f, 49.5f),
                                            new Vector2(29.5f, 49.5f),
                                            new Vector2(29.5f, 52.5f),
                                            new Vector2(24.5f, 52.5f),
                                            new Vector2(24.5f, 49.5f),
                                            new Vector2(20.5f, 49.5f),
                                            new Vector2(20.5f, 48.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(83.5f, 77.99f),
                                            new Vector2(83.5f, 77.5f),
                                            new Vector2(80.5f, 77.5f),
                                            new Vector2(80.5f, 78.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(118.5f, 76.99f),
                                            new Vector2(118.5f, 76.5f),
                                            new Vector2(121.5f, 76.5f),
                                            new Vector2(121.5f, 79.5f),
                                            new Vector2(115.5f, 79.5f),
                                            new Vector2(115.5f, 78.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(43.5f, 5.99f),
                                            new Vector2(43.5f, 2.5f),
                                            new Vector2(40.5f, 2.5f),
                                            new Vector2(40.5f, 5.5f),
                                            new Vector2(41.5f, 5.5f),
                                            new Vector2(41.5f, 7.5f),
                                            new Vector2(42.5f, 7.5f),
                                            new Vector2(42.5f, 8.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(56.5f, 69.99f),
                                            new Vector2(56.5f, 69.5f),
                                            new Vector2(58.5f, 69.5f),
                                            new Vector2(58.5f, 68.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(88.5f, 55.99f),
                                            new Vector2(88.5f, 55.5f),
                                            new Vector2(89.5f, 55.5f),
                                            new Vector2(89.5f, 58.5f),
                                            new Vector2(85.5f, 58.5f),
                                            new Vector2(85.5f, 59.5f),
                                            new Vector2(83.5f, 59.5f),
                                            new Vector2(83.5f, 58.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(103.5f, 16.99f),
                                            new Vector2(103.5f, 16.5f),
                                            new Vector2(102.5f, 16.5f),
                                            new Vector2(102.5f, 17.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(20.5f, 25.99f),
                                            new Vector2(20.5f, 25.5f),
                                            new Vector2(19.5f, 25.5f),
                                            new Vector2(19.5f, 33.5f),
                                            new Vector2(28.5f, 33.5f),
                                            new Vector2(28.5f, 34.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(19.5f, 64.99f),
                                            new Vector2(19.5f, 64.5f),
                                            new Vector2(21.5f, 64.5f),
                                            new Vector2(21.5f, 65.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(45.5f, 36.99f),
                                            new Vector2(45.5f, 36.5f),
                                            new Vector2(51.5f, 36.5f),
                                            new Vector2(51.5f, 37.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(62.5f, 30.99f),
                                            new Vector2(62.5f, 30.5f),
                                            new Vector2(64.5f, 30.5f),
                                            new Vector2(64.5f, 31.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(93.5f, 48.99f),
                                            new Vector2(93.5f, 48.5f),
                                            new Vector2(94.5f, 48.5f),
                                            new Vector2(94.5f, 49.5f),
                                            new Vector2(96.5f, 49.5f),
                                            new Vector2(96.5f, 50.5f),
                                            new Vector2(97.5f, 50.5f),
                                            new Vector2(97.5f, 51.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(98.5f, 42.99f),
                                            new Vector2(98.5f, 42.5f),
                                            new Vector2(100.5f, 42.5f),
                                            new Vector2(100.5f, 39.5f),
                                            new Vector2(99.5f, 39.5f),
                                            new Vector2(99.5f, 36.5f),
                                            new Vector2(95.5f, 36.5f),
                                            new Vector2(95.5f, 44.5f),
                                            new Vector2(91.5f, 44.5f),
                                            new Vector2(91.5f, 45.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(5.5f, 12.99f),
                                            new Vector2(5.5f, 9.5f),
                                            new Vector2(7.5f, 9.5f),
                                            new Vector2(7.5f, 8.9f),
                                    },
                            },

                            new List<List<Vector2>>
                            {
                                    new List<Vector2>()
                                    {
                                            // The second group has 11 sequences. Its first
                                            // sequence ends by going from (62.5, 66.5) down to
                                            // (62.5, 64.9). That is a drop of 1.6, which passes
                                            // 65.5 and stops 0.4 above 64.5, so the last step can
                                            // span more than one unit. The group's last sequence,
                                            // (101.5, 77.99) to (101.5, 71.9), has only a first
                                            // and a last point: one straight drop of 6.09. It
                                            // shows that the .99 start and the 0.4-short end still
                                            // apply when there are no interior .5 points at all.
                                            new Vector2(66.5f, 67.99f),
                                            new Vector2(66.5f, 67.5f),
                                            new Vector2(65.5f, 67.5f),
                                            new Vector2(65.5f, 66.5f),
                                            new Vector2(62.5f, 66.5f),
                                            new Vector2(62.5f, 64.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(113.5f, 44.99f),
                                            new Vector2(113.5f, 42.5f),
                                            new Vector2(114.5f, 42.5f),
                                            new Vector2(114.5f, 40.5f),
                                            new Vector2(115.5f, 40.5f),
                                            new Vector2(115.5f, 38.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(93.5f, 24.99f),
                                            new Vector2(93.5f, 24.5f),
                                            new Vector2(92.5f, 24.5f),
                                            new Vector2(92.5f, 26.5f),
                                            new Vector2(93.5f, 26.5f),
                                            new Vector2(93.5f, 30.5f),
                                            new Vector2(94.5f, 30.5f),
                                            new Vector2(94.5f, 31.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(91.5f, 70.99f),
                                            new Vector2(91.5f, 70.5f),
                                            new Vector2(92.5f, 70.5f),
                                            new Vector2(92.5f, 73.5f),
                                            new Vector2(90.5f, 73.5f),
                                            new Vector2(90.5f, 77.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(96.5f, 10.99f),
                                            new Vector2(96.5f, 10.5f),
                                            new Vector2(91.5f, 10.5f),
                                            new Vector2(91.5f, 11.5f),
                                            new Vector2(90.5f, 11.5f),
                                            new Vector2(90.5f, 12.5f),
                                            new Vector2(84.5f, 12.5f),
                                            new Vector2(84.5f, 7.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(55.5f, 30.99f),
                                            new Vector2(55.5f, 30.5f),
                                            new Vector2(50.5f, 30.5f),
                                            new Vector2(50.5f, 29.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(136.5f, 25.99f),
                                            new Vector2(136.5f, 25.5f),
                                            new Vector2(133.5f, 25.5f),
                                            new Vector2(133.5f, 22.5f),
                                            new Vector2(131.5f, 22.5f),
                                            new Vector2(131.5f, 21.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(34.5f, 16.99f),
                                            new Vector2(34.5f, 16.5f),
                                            new Vector2(25.5f, 16.5f),
                                            new Vector2(25.5f, 15.5f),
                                            new Vector2(21.5f, 15.5f),
                                            new Vector2(21.5f, 11.5f),
                                            new Vector2(22.5f, 11.5f),
                                            new Vector2(22.5f, 10.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(27.5f, 67.99f),
                                            new Vector2(27.5f, 67.5f),
                                            new Vector2(26.5f, 67.5f),
                                            new Vector2(26.5f, 66.5f),
                                            new Vector2(25.5f, 66.5f),
                                            new Vector2(25.5f, 65.5f),
                                            new Vector2(24.5f, 65.5f),
                                            new Vector2(24.5f, 63.5f),
                                            new Vector2(23.5f, 63.5f),
                                            new Vector2(23.5f, 62.5f),
                                            new Vector2(21.5f, 62.5f),
                                            new Vector2(21.5f, 61.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(4.5f, 42.99f),
                                            new Vector2(4.5f, 42.5f),
                                            new Vector2(7.5f, 42.5f),
                                            new Vector2(7.5f, 44.5f),
                                            new Vector2(8.5f, 44.5f),
                                            new Vector2(8.5f, 45.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(101.5f, 77.99f),
                                            new Vector2(101.5f, 71.9f),
                                    },
                            },

                            new List<List<Vector2>>
                            {
                                    new List<Vector2>()
                                    {
                                            // The third group is the largest, with 25 sequences.
                                            // Some first steps here are longer than 0.49. For
                                            // example, (73.5, 57.99) to (73.5, 56.5) drops 1.49,
                                            // and (20.5, 7.99) to (20.5, 4.5) drops 3.49. So the
                                            // only fixed parts of a start are the .99 fraction and
                                            // the downward vertical direction. Points are not
                                            // unique across the table: (133.5, 25.5) appears both
                                            // here and in the second group. Code that maps a point
                                            // back to a single sequence would find more than one
                                            // match.
                                            new Vector2(54.5f, 77.99f),
                                            new Vector2(54.5f, 77.5f),
                                            new Vector2(53.5f, 77.5f),
                                            new Vector2(53.5f, 76.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(100.5f, 62.99f),
                                            new Vector2(100.5f, 62.5f),
                                            new Vector2(99.5f, 62.5f),
                                            new Vector2(99.5f, 61.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(133.5f, 73.99f),
                                            new Vector2(133.5f, 73.5f),
                                            new Vector2(139.5f, 73.5f),
                                            new Vector2(139.5f, 74.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(111.5f, 36.99f),
                                            new Vector2(111.5f, 36.5f),
                                            new Vector2(110.5f, 36.5f),
                                            new Vector2(110.5f, 40.5f),
                                            new Vector2(112.5f, 40.5f),
                                            new Vector2(112.5f, 41.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(73.5f, 57.99f),
                                            new Vector2(73.5f, 56.5f),
                                            new Vector2(72.5f, 56.5f),
                                            new Vector2(72.5f, 52.5f),
                                            new Vector2(74.5f, 52.5f),
                                            new Vector2(74.5f, 51.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(20.5f, 62.99f),
                                            new Vector2(20.5f, 62.5f),
                                            new Vector2(28.5f, 62.5f),
                                            new Vector2(28.5f, 61.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(24.5f, 23.99f),
                                            new Vector2(24.5f, 23.5f),
                                            new Vector2(23.5f, 23.5f),
                                            new Vector2(23.5f, 24.5f),
                                            new Vector2(19.5f, 24.5f),
                                            new Vector2(19.5f, 26.5f),
                                            new Vector2(16.5f, 26.5f),
                                            new Vector2(16.5f, 25.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(57.5f, 18.99f),
                                            new Vector2(57.5f, 18.5f),
                                            new Vector2(56.5f, 18.5f),
                                            new Vector2(56.5f, 19.5f),
                                            new Vector2(55.5f, 19.5f),
                                            new Vector2(55.5f, 21.5f),
                                            new Vector2(53.5f, 21.5f),
                                            new Vector2(53.5f, 20.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(92.5f, 19.99f),
                                            new Vector2(92.5f, 19.5f),
                                            new Vector2(94.5f, 19.5f),
                                            new Vector2(94.5f, 23.5f),
                                            new Vector2(95.5f, 23.5f),
                                            new Vector2(95.5f, 24.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(132.5f, 15.99f),
                                            new Vector2(132.5f, 13.5f),
                                            new Vector2(137.5f, 13.5f),
                                            new Vector2(137.5f, 12.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(25.5f, 67.99f),
                                            new Vector2(25.5f, 67.5f),
                                            new Vector2(28.5f, 67.5f),
                                            new Vector2(28.5f, 68.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(65.5f, 73.99f),
                                            new Vector2(65.5f, 73.5f),
                                            new Vector2(66.5f, 73.5f),
                                            new Vector2(66.5f, 77.5f),
                                            new Vector2(65.5f, 77.5f),
                                            new Vector2(65.5f, 78.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(71.5f, 76.99f),
                                            new Vector2(71.5f, 76.5f),
                                            new Vector2(74.5f, 76.5f),
                                            new Vector2(74.5f, 77.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(79.5f, 67.99f),
                                            new Vector2(79.5f, 67.5f),
                                            new Vector2(80.5f, 67.5f),
                                            new Vector2(80.5f, 70.5f),
                                            new Vector2(78.5f, 70.5f),
                                            new Vector2(78.5f, 71.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(148.5f, 71.99f),
                                            new Vector2(148.5f, 70.5f),
                                            new Vector2(145.5f, 70.5f),
                                            new Vector2(145.5f, 68.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(62.5f, 48.99f),
                                            new Vector2(62.5f, 48.5f),
                                            new Vector2(64.5f, 48.5f),
                                            new Vector2(64.5f, 46.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(136.5f, 37.99f),
                                            new Vector2(136.5f, 37.5f),
                                            new Vector2(135.5f, 37.5f),
                                            new Vector2(135.5f, 42.5f),
                                            new Vector2(138.5f, 42.5f),
                                            new Vector2(138.5f, 44.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(121.5f, 46.99f),
                                            new Vector2(121.5f, 46.5f),
                                            new Vector2(120.5f, 46.5f),
                                            new Vector2(120.5f, 47.5f),
                                            new Vector2(117.5f, 47.5f),
                                            new Vector2(117.5f, 46.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(89.5f, 26.99f),
                                            new Vector2(89.5f, 25.5f),
                                            new Vector2(81.5f, 25.5f),
                                            new Vector2(81.5f, 26.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(87.5f, 34.99f),
                                            new Vector2(87.5f, 34.5f),
                                            new Vector2(86.5f, 34.5f),
                                            new Vector2(86.5f, 37.5f),
                                            new Vector2(91.5f, 37.5f),
                                            new Vector2(91.5f, 35.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(60.5f, 29.99f),
                                            new Vector2(60.5f, 29.5f),
                                            new Vector2(59.5f, 29.5f),
                                            new Vector2(59.5f, 32.5f),
                                            new Vector2(62.5f, 32.5f),
                                            new Vector2(62.5f, 34.5f),
                                            new Vector2(64.5f, 34.5f),
                                            new Vector2(64.5f, 35.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(20.5f, 7.99f),
                                            new Vector2(20.5f, 4.5f),
                                            new Vector2(23.5f, 4.5f),
                                            new Vector2(23.5f, 2.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(41.5f, 0.99f),
                                            new Vector2(41.5f, 0.5f),
                                            new Vector2(39.5f, 0.5f),
                                            new Vector2(39.5f, 2.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(134.5f, 26.99f),
                                            new Vector2(134.5f, 26.5f),
                                            new Vector2(133.5f, 26.5f),
                                            new Vector2(133.5f, 25.5f),
                                            new Vector2(128.5f, 25.5f),
                                            new Vector2(128.5f, 28.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(98.5f, 25.99f),
                                            new Vector2(98.5f, 25.5f),
                                            new Vector2(100.5f, 25.5f),
                                            new Vector2(100.5f, 26.1f),
                                    },
                            },

                            new List<List<Vector2>>
                            {
                                    new List<Vector2>()
                                    {
                                            // The fourth group has 19 sequences. The sequence
                                            // starting at (79.5, 37.99) takes two vertical steps
                                            // in a row, from (82.5, 41.5) to (82.5, 43.5) and then
                                            // to (82.5, 44.1). So a step is not always followed by
                                            // a turn, though the shared-x-or-y rule still holds.
                                            // Another sequence, (37.5, 55.99) to (37.5, 54.9), is
                                            // a two-point drop of 1.09. This group is the last
                                            // element of the outer initializer, so a fifth group
                                            // would be another List<List<Vector2>> added after it,
                                            // separated by a comma.
                                            new Vector2(19.5f, 69.99f),
                                            new Vector2(19.5f, 69.5f),
                                            new Vector2(18.5f, 69.5f),
                                            new Vector2(18.5f, 72.5f),
                                            new Vector2(23.5f, 72.5f),
                                            new Vector2(23.5f, 73.5f),
                                            new Vector2(25.5f, 73.5f),
                                            new Vector2(25.5f, 74.5f),
                                            new Vector2(27.5f, 74.5f),
                                            new Vector2(27.5f, 75.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(80.5f, 18.99f),
                                            new Vector2(80.5f, 14.5f),
                                            new Vector2(84.5f, 14.5f),
                                            new Vector2(84.5f, 13.5f),
                                            new Vector2(86.5f, 13.5f),
                                            new Vector2(86.5f, 11.5f),
                                            new Vector2(92.5f, 11.5f),
                                            new Vector2(92.5f, 15.5f),
                                            new Vector2(91.5f, 15.5f),
                                            new Vector2(91.5f, 16.5f),
                                            new Vector2(89.5f, 16.5f),
                                            new Vector2(89.5f, 17.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(39.5f, 66.99f),
                                            new Vector2(39.5f, 66.5f),
                                            new Vector2(48.5f, 66.5f),
                                            new Vector2(48.5f, 62.5f),
                                            new Vector2(49.5f, 62.5f),
                                            new Vector2(49.5f, 61.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(36.5f, 43.99f),
                                            new Vector2(36.5f, 43.5f),
                                            new Vector2(37.5f, 43.5f),
                                            new Vector2(37.5f, 44.5f),
                                            new Vector2(40.5f, 44.5f),
                                            new Vector2(40.5f, 43.5f),
                                            new Vector2(41.5f, 43.5f),
                                            new Vector2(41.5f, 39.5f),
                                            new Vector2(42.5f, 39.5f),
                                            new Vector2(42.5f, 37.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(79.5f, 37.99f),
                                            new Vector2(79.5f, 37.5f),
                                            new Vector2(78.5f, 37.5f),
                                            new Vector2(78.5f, 41.5f),
                                            new Vector2(82.5f, 41.5f),
                                            new Vector2(82.5f, 43.5f),
                                            new Vector2(82.5f, 44.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(99.5f, 66.99f),
                                            new Vector2(99.5f, 63.5f),
                                            new Vector2(88.5f, 63.5f),
                                            new Vector2(88.5f, 64.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(71.5f, 12.99f),
                                            new Vector2(71.5f, 10.5f),
                                            new Vector2(72.5f, 10.5f),
                                            new Vector2(72.5f, 9.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(9.5f, 28.99f),
                                            new Vector2(9.5f, 27.5f),
                                            new Vector2(8.5f, 27.5f),
                                            new Vector2(8.5f, 26.5f),
                                            new Vector2(7.5f, 26.5f),
                                            new Vector2(7.5f, 23.5f),
                                            new Vector2(5.5f, 23.5f),
                                            new Vector2(5.5f, 22.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(122.5f, 67.99f),
                                            new Vector2(122.5f, 67.5f),
                                            new Vector2(121.5f, 67.5f),
                                            new Vector2(121.5f, 69.5f),
                                            new Vector2(120.5f, 69.5f),
                                            new Vector2(120.5f, 74.5f),
                                            new Vector2(121.5f, 74.5f),
                                            new Vector2(121.5f, 77.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(144.5f, 42.99f),
                                            new Vector2(144.5f, 41.5f),
                                            new Vector2(145.5f, 41.5f),
                                            new Vector2(145.5f, 37.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(77.5f, 75.99f),
                                            new Vector2(77.5f, 75.5f),
                                            new Vector2(76.5f, 75.5f),
                                            new Vector2(76.5f, 76.5f),
                                            new Vector2(74.5f, 76.5f),
                                            new Vector2(74.5f, 77.5f),
                                            new Vector2(73.5f, 77.5f),
                                            new Vector2(73.5f, 78.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(121.5f, 64.99f),
                                            new Vector2(121.5f, 64.5f),
                                            new Vector2(120.5f, 64.5f),
                                            new Vector2(120.5f, 65.5f),
                                            new Vector2(118.5f, 65.5f),
                                            new Vector2(118.5f, 66.5f),
                                            new Vector2(117.5f, 66.5f),
                                            new Vector2(117.5f, 67.5f),
                                            new Vector2(116.5f, 67.5f),
                                            new Vector2(116.5f, 68.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(73.5f, 56.99f),
                                            new Vector2(73.5f, 56.5f),
                                            new Vector2(76.5f, 56.5f),
                                            new Vector2(76.5f, 59.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(37.5f, 55.99f),
                                            new Vector2(37.5f, 54.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(91.5f, 45.99f),
                                            new Vector2(91.5f, 45.5f),
                                            new Vector2(87.5f, 45.5f),
                                            new Vector2(87.5f, 44.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(109.5f, 29.99f),
                                            new Vector2(109.5f, 29.5f),
                                            new Vector2(106.5f, 29.5f),
                                            new Vector2(106.5f, 31.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(60.5f, 12.99f),
                                            new Vector2(60.5f, 12.5f),
                                            new Vector2(61.5f, 12.5f),
                                            new Vector2(61.5f, 14.5f),
                                            new Vector2(60.5f, 14.5f),
                                            new Vector2(60.5f, 16.5f),
                                            new Vector2(59.5f, 16.5f),
                                            new Vector2(59.5f, 18.1f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(116.5f, 11.99f),
                                            new Vector2(116.5f, 11.5f),
                                            new Vector2(119.5f, 11.5f),
                                            new Vector2(119.5f, 10.9f),
                                    },

                                    new List<Vector2>()
                                    {
                                            new Vector2(128.5f, 28.99f),
                                            new Vector2(128.5f, 28.5f),
                                            new Vector2(126.5f, 28.5f),
                                            new Vector2(126.5f, 32.5f),
                                            new Vector2(131.5f, 32.5f),
                                            new Vector2(131.5f, 33.1f),
                                    },
                            }
                    };
        }
    }
}
