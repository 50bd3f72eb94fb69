using Xunit;

namespace Railway.Tests
{
    public class AnmeldungTests
    {
        [Fact]
        public void WohlgeformterCodeWirdAbgelehntUndDieDemoBleibt()
        {
            string code = "123456789012345678,Erika Mustermann";
            Assert.Null(Anmeldung.pruefeFormat(code));
            Assert.False(Anmeldung.anmelden(code));
            Assert.True(Properties.Settings.Default.Demo);
        }

        [Theory]
        [InlineData("123456789012345678 Erika", 0)]
        [InlineData("123456789012345678,Erika,Berlin", 1)]
        [InlineData("12345678901234567,Erika", 2)]
        public void FormatfehlerWerdenGemeldet(string code, int fehler)
        {
            string[][] meldung = { Sprache.tkeinKomma, Sprache.tvieleKommas, Sprache.tFormatfehler };
            Assert.Equal(meldung[fehler][Sprache.indexSprache], Anmeldung.pruefeFormat(code));
        }
    }
}
