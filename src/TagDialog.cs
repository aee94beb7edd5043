using System.Windows.Forms;

namespace ResponseUI
{
    public class TagDialog
    {
        FormCustomize formCustomize;
        FormTags formTags;

        public TagDialog()
        {
            try
            {

                formCustomize = new FormCustomize();
                formTags = new FormTags();
            }
            catch
            {
            }
        }


        // Returns:
        //     A System.Windows.Forms.DialogResult value that represents the result of the
        //     dialog box. Cancel is returned if the customize dialog is not confirmed;
        //     Abort is returned if the dialogs could not be created or an error occurs.
        public DialogResult ShowDialog(string outputDBPath)
        {
            try
            {
                if (formCustomize == null || formTags == null)
                {
                    return DialogResult.Abort;
                }

                //Only show the customize dialog for a new database
                if (DBHelper.GetCurriculumProfile() == "N/A" && DBHelper.GetExtensionProfile() == "N/A")
                {
                    formCustomize.SetRightToLeft(ResourceManager.IsRightToLeft());
                    if (DialogResult.OK != formCustomize.ShowDialog())
                    {
                        return System.Windows.Forms.DialogResult.Cancel;
                    }
                }

                formTags.SetOutputDBPath(outputDBPath);
                formTags.SetRightToLeft(ResourceManager.IsRightToLeft());

                return formTags.ShowDialog();
              
            }
            catch
            {
                return DialogResult.Abort;
            }

            
        }

    }
}
