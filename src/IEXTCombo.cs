/*
 * Contract for combos: set up their UI, expose display text, and hold a settable close callback.
 */
namespace ResponseUI
{
    public interface IEXTCombo
    {
        void SetUserInterface();
        string DisplayText {get;}

        CloseComboHandler CloseComboDelegate
        {
            get;
            set;
        }
    }
}
