/*
 * Checks that answering yes to restoring, then naming a save file that cannot be opened, reports
 * the failure and asks the restore question again.
 */
using Xunit;

namespace HUtMSiTaPOttNR.Tests
{
    public class StartTests
    {
        [Fact]
        public void RestoreOfAMissingFileAsksTheRestoreQuestionAgain ()
        {
            string output = GameRun.Play ("yno_such_save_file\n", "Want to restore an old character", 2);

            Assert.Contains ("H U T M S I T A P O T T N R", output);
            int couldNotOpen = output.IndexOf ("Could not open \"no_such_save_file\"");
            Assert.True (couldNotOpen > 0);
            // Searching from the failure message onward shows the question comes back after it,
            // not only before it.
            Assert.True (output.IndexOf ("Want to restore an old character", couldNotOpen) > couldNotOpen);
        }
    }
}
