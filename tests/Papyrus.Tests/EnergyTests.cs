using System.Linq;
using System.Reflection;
using Glyph;
using Xunit;

namespace Papyrus.Tests
{
    public class EnergyTests
    {
        [Fact]
        public void LosingShieldsRemovesEveryShieldAndKeepsTheRest()
        {
            var stock = new StockEnergie(Jumelle.EnergieMax);
            stock.Init(2);
            stock.Add(new Energie(TypeEnergie.Bouclier), 2);

            stock.PerteBouclier();

            Assert.False(stock.BouclierActive);
            Assert.Equal("00", stock.IdString);
        }

        [Fact]
        public void HudOrbsStayAtRealPositionsWhenThePlayerHasNoEnergy()
        {
            using (var game = new global::Papyrus.Papyrus(new[] { "-debug" }))
            {
                game.Step(30);
                var jumelle = (Jumelle)game.Jeu.Joueur;
                Assert.True(jumelle.StockEnergie.Remove(jumelle.StockEnergie.Count));
                game.Step(30);

                var orbs = (Sprite[])typeof(LucioleHUD).GetField("_energyEntities", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(jumelle.LucioleHud);
                Assert.DoesNotContain(orbs, o => float.IsNaN(o.Center.X) || float.IsNaN(o.Center.Y));
            }
        }
    }
}
