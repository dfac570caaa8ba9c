/// <summary>
/// Immutable settings for padding a value to a minimum length: which side to pad, the pad
/// character, the character count, and which prompt or query-prompt control and BT name the
/// settings belong to. The constructor sets every field once, and the read-only properties only
/// return them.
/// </summary>
public class Minimum

{

    public enum PadSideOptions

    {

        Left = 0,

        Right = 1,

    }

    public enum ControlTypeOptions

    {

        Prompt = 0,

        QueryPrompt = 1,

    }

    private PadSideOptions m_padSide;

    private char m_padCharacter;

    private int m_characterCount;

    private ControlTypeOptions m_controlType;

    private string m_controlName;

    private string m_btName;



    /// <summary>
    /// Arguments are stored exactly as given without checks, so a negative or zero count and null
    /// names pass through unchanged.
    /// </summary>
    public Minimum(PadSideOptions padSide, char padCharacter, int characterCount, ControlTypeOptions type, string btName, string controlName)

    {

        m_padSide = padSide;

        m_padCharacter = padCharacter;

        m_characterCount = characterCount;

        m_controlType = type;

        m_btName = btName;

        m_controlName = controlName;

    }

    public PadSideOptions PadSide

    {

        get

        {

            return m_padSide;

        }

    }

    public char PadCharacter

    {

        get

        {

            return m_padCharacter;

        }

    }

    public int CharacterCount

    {

        get

        {

            return m_characterCount;

        }

    }

    public string ControlName

    {

        get

        {

            return m_controlName;

        }

    }

    public ControlTypeOptions ControlType

    {

        get

        {

            return m_controlType;

        }

    }

    public string BTName

    {

        get

        {

            return m_btName;

        }

    }

}
