/*
 * Two TextMeshPro input validators: one accepts only digits, the other accepts digits and builds a
 * phone mask around them as they are typed. Each Validate call receives the field text and caret
 * position by ref, appends the accepted character to the text itself, moves the caret and returns
 * the character. Returning the null character rejects the keystroke and leaves the text unchanged.
 */
using System;
using UnityEngine;

namespace TMPro
{
    [Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        public override char Validate(ref string text, ref int pos, char ch)
        {
            // Anything outside '0' to '9' is rejected this way.
            if (ch < '0' || ch > '9')
                return (char)0;
            text += ch;
            ++pos;
            return ch;
        }
    }

    [Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");
            if (ch < '0' || ch > '9') return (char)0;

            var length = text.Length;

            // The loop runs once for each existing character plus one. Only the pass where i
            // equals the current length appends anything. Earlier passes just overwrite pos, so
            // the last pass decides where the caret ends up.
            for (var i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    case 0:
                        if (i == length) text = "(" + ch;
                        pos = 2; break;
                    case 1:
                        if (i == length) text = text + ch;
                        pos = 2; break;
                    case 2:
                        if (i == length) text = text + ch;
                        pos = 3; break;
                    case 3:
                        // Example: for text "(55" with ch '5', the length is 3, so only this case
                        // appends, giving "(555) " with the caret at 6.
                        if (i == length) text = text + ch + ") ";
                        pos = 6; break;
                    case 4:
                        // Cases 4, 5 and 9 handle text that stops just before a separator, so the
                        // separator is inserted ahead of the digit.
                        if (i == length) text = text + ") " + ch;
                        pos = 7; break;
                    case 5:
                        if (i == length) text = text + " " + ch;
                        pos = 7; break;
                    case 6:
                        if (i == length) text = text + ch;
                        pos = 7; break;
                    case 7:
                        if (i == length) text = text + ch;
                        pos = 8; break;
                    case 8:
                        if (i == length) text = text + ch + "-";
                        pos = 10; break;
                    case 9:
                        if (i == length) text = text + "-" + ch;
                        pos = 11; break;
                    case 10:
                        if (i == length) text = text + ch;
                        pos = 11; break;
                    case 11:
                        if (i == length) text = text + ch;
                        pos = 12; break;
                    case 12:
                        if (i == length) text = text + ch;
                        pos = 13; break;
                    case 13:
                        if (i == length) text = text + ch;
                        pos = 14; break;
                    default:
                        continue;
                }
            }

            return ch;
        }
    }
}
