/*
 * Carries an error description; ErrPart and ErrType stay null unless the caller sets them.
 */
namespace Project_Management_Information_System1._0
{
    public class Error_Class
    {
        public string ErrPart;
        public string ErrType;
        public string ErrDesc;

        public Error_Class(string _ErrDesc)
        {
            ErrDesc = _ErrDesc;
        }
    }
}
