using System.Collections.Generic;
using System.Windows.Controls;

namespace ReflectionStudio.Components.UserControls
{
    /// <summary>
    /// The base of every report document: the shell creates the document, calls SetUp with the
    /// suite's parameters and shows it under its Title.
    /// </summary>
    public class DocumentBase : UserControl
    {
        public string Title { get; set; }

        public virtual void SetUp(Dictionary<string, object> dicParamater)
        {
        }
    }
}
