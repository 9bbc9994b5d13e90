/*
 * Implements IJumpHandler by choosing one of eight template variations, depending on which of a
 * tag's date, place and memo text are present. It then maps that choice through the jumpTargets
 * list given at construction. GetJumpIndex tests the three fields in a fixed nested order. Every
 * branch ends in ValidateJumpIndex, which turns the variation number into a target or throws a
 * ParserException.
 */
using System.Collections.Generic;

using CalnoVia.Genealogy;
using CalnoVia.Utility;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables;

// LegacyJumpHandler selects a sentence template variation from whether the tag
// has a date, a place and a description.
//
//  Date  Place  Text  Index
//   0     0      0      7  all-empty
//   0     0      1      3  desc-filled
//   0     1      0      2  place-filled
//   0     1      1      5  place-and-desc-filled
//   1     0      0      1  date-filled
//   1     0      1      4  date-and-desc-filled
//   1     1      0      6  date-and-place-filled
//   1     1      1      0  all-filled

internal sealed class LegacyJumpHandler(List<int> jumpTargets) : IJumpHandler
{
    // Jump index constants
    private const int kVarAllFilled = 0;
    private const int kVarDateFilled = 1;
    private const int kVarPlaceFilled = 2;
    private const int kVarDescFilled = 3;
    private const int kVarDateAndDescFilled = 4;
    private const int kVarPlaceAndDescFilled = 5;
    private const int kVarDateAndPlaceFilled = 6;
    private const int kVarAllEmpty = 7;

    public int GetJumpIndex(FormatterContext context)
    {
        // Expects AppContext to be a VariableContext. A missing tag selects the all-empty
        // variation.
        Tag? tag = (context.AppContext as VariableContext)!.Tag;

        if (tag == null)
        {
            return ValidateJumpIndex(kVarAllEmpty);
        }

        // A date counts as present when its formatted text is non-empty.
        if (!string.IsNullOrEmpty(tag.Date.Format()))
        {
            if (GetTagPlace(tag) != null)
            {
                if (!string.IsNullOrEmpty(GetDescription(tag.Memo)))
                {
                    return ValidateJumpIndex(kVarAllFilled);
                }
                else
                {
                    return ValidateJumpIndex(kVarDateAndPlaceFilled);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(GetDescription(tag.Memo)))
                {
                    return ValidateJumpIndex(kVarDateAndDescFilled);
                }
                else
                {
                    return ValidateJumpIndex(kVarDateFilled);
                }
            }
        }
        else
        {
            if (GetTagPlace(tag) != null)
            {
                if (!string.IsNullOrEmpty(GetDescription(tag.Memo)))
                {
                    return ValidateJumpIndex (kVarPlaceAndDescFilled);
                }
                else
                {
                    return ValidateJumpIndex(kVarPlaceFilled);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(GetDescription(tag.Memo)))
                {
                    return ValidateJumpIndex(kVarDescFilled);
                }
                else
                {
                    return ValidateJumpIndex(kVarAllEmpty);
                }
            }
        }
    }

    /// <summary>
    /// Without a memo the description is empty, which callers treat as absent text.
    /// </summary>
    private static string GetDescription(NamedParts? memo)
    {
        if (memo != null)
        {
            return memo["Text"];
        }
        return string.Empty;
    }

    /// <summary>
    /// Only TagEvent tags carry a place, so every other tag type takes a branch without a place.
    /// </summary>
    private static Place? GetTagPlace(Tag tag)
    {
        return (tag as TagEvent)?.Place;
    }

    /// <summary>
    /// Indexes are the constants 0 to 7, so only the upper bound is checked. Example: with three
    /// targets, a tag with date and place but no text gives index 6, not below 3, so it throws
    /// naming variation 7, since the message counts from 1.
    /// </summary>
    private int ValidateJumpIndex(int index)
    {
        if (index < jumpTargets.Count)
        {
            return jumpTargets[index];
        }
        else
        {
            throw new ParserException($"Attempt to use sentence template variation {index + 1} that does not exist");
        }
    }
}
