/*
 * Chooses which of RupeeFountain's three weighted rupee tables is used.
 */
using System;

[Serializable]
public enum Difficulty
{
    Easy,
    Medium,
    Hard
}
