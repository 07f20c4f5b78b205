/*
 * Three shared string constants, each holding its own field name as text.
 */
using System;

namespace TORDEREL.BEDI {
    public class Nodes {
        public static readonly String Level = "Level";
        public static readonly String ExactLevelMatch = "ExactLevelMatch";
        public static readonly String Writer = "Writer";
    }
}
