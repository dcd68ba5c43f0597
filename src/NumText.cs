/*
 * Shows a number on a UI Text, shortening values of 1000 and up to two decimals with a K, M or B
 * suffix. The setter stores the shortened string in m_Text, so the getter returns the displayed
 * form rather than the value that was assigned.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Sprites;

[AddComponentMenu("UI/NumText")]
public class NumText : Text
{
    public override string text
    {
        get
        {
            return m_Text;
        }
        set
        {
            // Null and empty both clear the text, and the mesh is only marked dirty if something
            // was shown.
            if (string.IsNullOrEmpty(value))
            {
                if (!string.IsNullOrEmpty(m_Text))
                {
                    m_Text = string.Empty;
                    SetVerticesDirty();
                }
            }
            else if (m_Text != value)
            {
                long num = UtilTools.LongParse(value);
                // Values under 1000, negatives included, are stored exactly as given.
                if (num < 1000)
                {
                    m_Text = value;
                }
                else
                {
                    if (num >= 1000 && num < 1000 * 1000)
                    {
                        // Example: 1500 gives 1.5, formatted as "1.50K"; 2,345,678 in the next
                        // branch gives "2.35M".
                        m_Text = UtilTools.StringBuilder((num * 1.0f / 1000f).ToString("0.00"), "K");
                    }
                    else if (num >= 1000 * 1000 && num < 1000 * 1000 * 1000)
                    {
                        m_Text = UtilTools.StringBuilder((num * 1.0f / (1000f * 1000)).ToString("0.00"), "M");
                    }
                    else if (num >= 1000 * 1000 * 1000)
                    {
                        m_Text = UtilTools.StringBuilder((num * 1.0f / (1000f * 1000 * 1000)).ToString("0.00"), "B");
                    }
                }
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }
    }
    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }
}
