/*
 * Checks the energy stock's shield loss. It also checks, in a running game, that the HUD orbs and
 * their trails keep real positions; Field reads private instance fields by reflection.
 */
using System.Collections.Generic;
using System.Reflection;
using Glyph;
using Microsoft.Xna.Framework;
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

        private static T Field<T>(object owner, string name)
        {
            // Only fields found on the runtime type are read. A wrong name makes GetField return
            // null, and the GetValue call then throws.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void HudOrbsAndTheirTrailsStayWhereTheOrbsAre()
        {
            using (var game = new global::Papyrus.Papyrus(new[] { "-debug" }))
            {
                game.Step(30);
                var jumelle = (Jumelle)game.Jeu.Joueur;
                // The first orb's trail is laid along its path, relative to the HUD, not on the HUD's centre.
                var trail = Field<List<Particle>>(Field<ParticleGenerator[]>(jumelle.LucioleHud, "_particleGenerator")[0], "_particle");
                Assert.Contains(trail, p => p.Center != Vector2.Zero);

                // Removing the whole count empties the stock. The next 30 frames must not leave
                // any orb with a NaN centre.
                Assert.True(jumelle.StockEnergie.Remove(jumelle.StockEnergie.Count));
                game.Step(30);
                var orbs = Field<Sprite[]>(jumelle.LucioleHud, "_energyEntities");
                Assert.DoesNotContain(orbs, o => float.IsNaN(o.Center.X) || float.IsNaN(o.Center.Y));
            }
        }
    }
}
