using System;
using System.Windows;
using System.Windows.Input;

namespace ReflectionStudio.Core.Helpers
{
    /// <summary>
    /// Shows a wait cursor on the owner while a long block runs; Dispose puts the old cursor back.
    /// </summary>
    public class LongOperation : IDisposable
    {
        readonly FrameworkElement owner;
        readonly Cursor oldCursor;

        public LongOperation(FrameworkElement owner, string message)
        {
            this.owner = owner;
            oldCursor = owner.Cursor;
            owner.Cursor = Cursors.Wait;
        }

        public void Dispose()
        {
            owner.Cursor = oldCursor;
        }
    }
}
