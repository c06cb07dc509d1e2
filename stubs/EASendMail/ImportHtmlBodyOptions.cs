// Stand-in for EASendMail.ImportHtmlBodyOptions of the commercial EASendMail component (not served by any registry).
using System;

namespace EASendMail
{
    [Flags]
    public enum ImportHtmlBodyOptions
    {
        None = 0,
        ImportLocalPictures = 1,
        ImportCss = 2
    }
}
