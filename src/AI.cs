/*
 * Drives an enemy character on a grid-based level. Each frame it picks a behaviour, turns a target
 * cell into a route of grid moves and plays those moves one at a time. Behaviour comes from its
 * state (waiting, following, aggressive, chasing a clone, going to a destination, patrolling,
 * answering a diapason or Jem's power) and from what it sees. Per-frame Update order matters:
 * diapason and Jem checks set DestinationPara first, pathfinding then builds Itineraire from it,
 * and actions consume Itineraire. Saved "passive" fields let a temporary behaviour hand control
 * back. A teleport step hides the body and sends a firefly sprite along its own path, with smoke
 * at both ends, before the body reappears at the landing cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Papyrus
{
    /// <summary>
    /// The energy capacity passed to the base is EnergieMax (2); the current energy count drives
    /// Speed, IsFatigue and the target opacity.
    /// </summary>
    public class AI : EnergiePerso
    {
        /// <summary>
        /// Rate handed to Opacity.Transition each frame to ease the current opacity toward
        /// OpaciteGoal.
        /// </summary>
        private const float OpaciteSpeed = 0.001f;
        public const int EnergieMax = 2;
        /// <summary>
        /// Together with DistanceJoueurLoin this forms a hysteresis band for Suivre: the AI stops
        /// inside 400 and resumes only beyond 700; between the two the previous stop/go choice is
        /// kept.
        /// </summary>
        private const int DistanceJoueurProche = 400;
        private const int DistanceJoueurLoin = 700;
        /// <summary>
        /// Measured from a point offset from the diapason's cell, not from the diapason itself; see
        /// the Diapason case in GestionActions.
        /// </summary>
        private const int DistanceDiapasonProche = 400;
        /// <summary>
        /// int.MaxValue makes the range test in GestionPourvoirJem pass for any realistic distance,
        /// so range never blocks Jem's power.
        /// </summary>
        private const int DistanceBulleMusicale = int.MaxValue;

        /// <summary>
        /// Live smoke effects; an entry is removed once its animation has switched to "defaut".
        /// </summary>
        private List<SmokeAI> _smokesAI;
        private readonly Texture2DSplit _texturesSmoke = new Texture2DSplit();
        /// <summary>
        /// One firefly instance reused by every teleport; its opacity is toggled rather than it
        /// being recreated.
        /// </summary>
        private readonly LucioleAI _lucioleAI;

        /// <summary>
        /// While true, GestionActions is skipped and only PeriodTransitionAttitude advances, which
        /// freezes the AI between behaviour switches.
        /// </summary>
        public bool Transition;
        /// <summary>
        /// Shares SmokeAI's 510 duration and times both the departure wait (Start) and the arrival
        /// wait (End) of a teleport.
        /// </summary>
        private readonly Period _intervalleDisparitionSmoke = new Period(SmokeAI.IntervalleDisparitionSmoke);
        /// <summary>
        /// Remembers whether Suivre has stopped near the player, so the 400/700 band can keep that
        /// choice between frames.
        /// </summary>
        private bool _arretProximite;
        /// <summary>
        /// Behaviour saved before a diapason, Jem-power or vision override; the diapason and Jem
        /// handlers restore it together with _destinationPassif.
        /// </summary>
        private ComportementTypeIA _comportementPassif;
        /// <summary>
        /// Pause spent at each patrol point before moving on to the next one in Parcours.
        /// </summary>
        private readonly Period _intervalleParcours = new Period(1000);
        /// <summary>
        /// Caps how often a route is recomputed toward an unchanged destination.
        /// </summary>
        private readonly Period _intervallePathfinding = new Period(1000);
        /// <summary>
        /// Time without sight of a target before the AI drops back to patrolling.
        /// </summary>
        private readonly Period _intervallePerteVision = new Period(2000);
        private Point _destinationPassif;
        private Vector2 _destinationTeleportation;
        /// <summary>
        /// Index into Parcours of the current patrol target; it wraps to 0 after the last point.
        /// </summary>
        private int _etapeParcours;
        /// <summary>
        /// Gates route execution: moves are consumed only when IsEnd is set. UpdateAnimation
        /// replaces it with a period as long as a hand animation, so movement waits for that
        /// animation to finish.
        /// </summary>
        private Period _actionEnCours = new Period();
        /// <summary>
        /// Destination of the last route calculation that started; a differing DestinationPara
        /// triggers a fresh calculation at once.
        /// </summary>
        private Point _lastArrive;
        /// <summary>
        /// Player centre minus AI centre; its X sign decides which way the AI faces when it is not
        /// walking a route step.
        /// </summary>
        private Vector2 _positionRelativeJoueur;
        private TeleportationStep _teleportationStep;
        public readonly Period PeriodTransitionAttitude = new Period(2000);

        /// <summary>
        /// Frames 16 to 21 are played forward to put the hand away and backward to draw it;
        /// "attente" holds frame 16.
        /// </summary>
        public AI() : base(EnergieMax)
        {
            Itineraire = new List<MoveAI>();
            Parcours = new List<Point>();
            _smokesAI = new List<SmokeAI>();
            _lucioleAI = new LucioleAI();
            Vision = new VisionAI();
            Animations.Add("attente", new Animation(16));
            Animations.Add("courir", new Animation(0, 13, 65));
            Animations.Add("chute", new Animation(14, 15, 65));
            Animations.Add("ranger_main", new Animation(16, 21, 50, false));
            Animations.Add("sortir_main", new Animation(21, 16, 50, false));
            CurrentAnimation = "attente";
        }

        public bool Enabled { get; set; }
        public ComportementTypeIA Comportement { get; set; }
        public bool IsAggressif { get; set; }
        public VisionAI Vision { get; set; }
        public Point DestinationPara { get; set; }
        public List<Point> Parcours { get; set; }

        public PathfinderAI Pathfinder { get; set; }
        public List<MoveAI> Itineraire { get; set; }
        public PathfinderStep Step { get; set; }
        public ActionAI LastAction { get; set; }
        public bool PouvoirJemAffect { get; set; }

        /// <summary>
        /// Uses texture 1 only while aggressive and in any animation other than "attente";
        /// otherwise texture 0.
        /// </summary>
        public override int TextureTarget => IsAggressif && CurrentAnimation != "attente" ? 1 : 0;

        /// <summary>
        /// One energy unit or none counts as fatigued.
        /// </summary>
        public override bool IsFatigue => StockEnergie.Count <= 1;
        /// <summary>
        /// Grid cell of the feet: the column comes from the hitbox centre, the row from 10 px above
        /// the hitbox bottom. The offset keeps a body standing exactly on a cell boundary in its
        /// own cell; with a cell size of 100, a bottom at 500 gives row 4, not 5.
        /// </summary>
        public Point PosPara => new Point(Hitbox.Center.X/PapyrusGame.CaseSize, (Hitbox.Bottom - 10)/PapyrusGame.CaseSize);

        protected override Rectangle CollisionMask => new Rectangle(239, 125, 73, 451);

        /// <summary>
        /// Fatigue is tested first, so a tired aggressive AI still moves at 0.4.
        /// </summary>
        public override float Speed
        {
            get
            {
                if (IsFatigue) return 0.4f;
                if (!IsAggressif) return 0.9f;
                return 1f;
            }
        }

        /// <summary>
        /// Energy 2, 1 and 0 map to opacity 1, 0.5 and 0; any other count falls through to 1.
        /// </summary>
        private float OpaciteGoal
        {
            get
            {
                switch (StockEnergie.Count)
                {
                    case 0:
                        return 0f;
                    case 1:
                        return 0.5f;
                    case 2:
                        return 1f;
                }
                return 1f;
            }
        }

        /// <summary>
        /// Resets every piece of state so a level can reuse the same AI instance; smokes are
        /// dropped and the teleport and pathfinding state machines return to Wait.
        /// </summary>
        public override void Initialize(int x, int y, int couche)
        {
            base.Initialize(x, y, couche);
            StockEnergie.Add(Energie.Blanche, EnergieMax);
            Enabled = true;
            Comportement = ComportementTypeIA.Attendre;
            IsAggressif = false;
            PouvoirJemAffect = true;
            Vision = new VisionAI();
            Vision.Initialize();
            // This pathfinder is replaced by one over the level's cells whenever
            // CalculItinerairePara starts a calculation.
            Pathfinder = new PathfinderAI(Structure.GridVide, this);
            Step = PathfinderStep.Wait;
            // These two periods start with InitFromEnd, the ones below with Init; GestionActions
            // and CalculItinerairePara read IsEnd on them in the first frames.
            _actionEnCours.InitFromEnd();
            _intervallePathfinding.InitFromEnd();
            _intervalleParcours.Init();
            _intervallePerteVision.Init();
            PeriodTransitionAttitude.Init();
            Transition = false;
            _smokesAI = new List<SmokeAI>();
            _lucioleAI.Initialize();
            _intervalleDisparitionSmoke.Init();
            LastAction = ActionAI.None;
            _teleportationStep = TeleportationStep.Wait;
            _comportementPassif = ComportementTypeIA.Attendre;
            _destinationPassif = Point.Zero;
            _etapeParcours = 0;
            // A cell outside the grid, so the first destination differs from it and the first
            // CalculItinerairePara starts a calculation.
            _lastArrive = new Point(-1, -1);
        }

        public override void LoadContent(ContentLibrary resources)
        {
            LoadContent(resources, "ai", 4, 6);
            _lucioleAI.LoadContent(resources);
            _texturesSmoke.LoadContent(resources, "ai-smoke");
        }

        /// <summary>
        /// Nothing runs while disabled, including drawing (see Draw).
        /// </summary>
        public void Update(GameTime gameTime, Niveau lvl, Joueur joueur)
        {
            if (!Enabled) return;

            // During a teleport the opacity is set directly by GestionAnimationTeleportation, so
            // the easing is suspended to avoid fighting it.
            if (_teleportationStep == TeleportationStep.Wait)
            {
                Opacity = Opacity.Transition(OpaciteGoal, OpaciteSpeed, gameTime);
            }

            // Aggression is recomputed every frame from the player's type alone.
            IsAggressif = joueur is Hina;
            _positionRelativeJoueur = joueur.Center - Center;

            // While a teleport is running, behaviour, pathfinding and actions are frozen; only the
            // teleport animation and the base update continue.
            if (_teleportationStep == TeleportationStep.Wait)
            {
                // On gere la présence de para et le controle de jem en avance sur des variables
                if (lvl is NiveauPara) GestionDiapasons(lvl as NiveauPara);
                // These two run before pathfinding because they can rewrite Comportement and
                // DestinationPara for this frame.
                if (joueur is Jem) GestionPourvoirJem(joueur as Jem);

                // On gere les deplacements en avances suivant la situation
                GestionPathfinding(lvl, joueur, gameTime);

                if (!Transition)
                {
                    // Execution des Actions
                    GestionActions(joueur, lvl, gameTime);
                }
                else
                {
                    // Gestion de la transition
                    GestionTransition(gameTime);
                }
            }
            // Runs every enabled frame, so smokes finish and are cleaned up even after the
            // teleport has ended.
            GestionAnimationTeleportation(gameTime);

            // Update General
            base.Update(gameTime, lvl);
            lvl.VerifCiblage(this, gameTime);
        }

        /// <summary>
        /// Follow modes retarget every frame from the followed body's cell. The other route modes
        /// reuse the DestinationPara set elsewhere. Nothing is computed outside a NiveauPara.
        /// </summary>
        private void GestionPathfinding(Niveau lvl, Joueur joueur, GameTime gameTime)
        {
            _intervallePathfinding.Update(gameTime);
            switch (Comportement)
            {
                case ComportementTypeIA.Suivre:
                case ComportementTypeIA.Agressif:
                    // Column from the player's centre, row from 10 px above the hitbox bottom, the
                    // same rule as PosPara.
                    Point pos = new Point((int)(joueur.Center.X/PapyrusGame.CaseSize),
                        (joueur.Hitbox.Bottom - 10)/PapyrusGame.CaseSize);
                    if (lvl is NiveauPara)
                    {
                        // The player's cell is accepted only when the cell below it is solid
                        // (Plein or Barriere). Otherwise, for example mid-jump, the AI targets its
                        // own cell and holds position.
                        DestinationPara = ConditionCollisionPara((lvl as NiveauPara).Structure.Cases, pos.Y + 1, pos.X)
                            ? pos
                            : PosPara;
                        CalculItinerairePara(lvl as NiveauPara);
                    }
                    break;

                // Same rule as above, applied to the clone of the Hina player.
                case ComportementTypeIA.SuivreClone:
                    Point posClone = new Point((int) (joueur.AsHina.Clone.Center.X/PapyrusGame.CaseSize),
                        (joueur.AsHina.Clone.Hitbox.Bottom - 10)/PapyrusGame.CaseSize);
                    if (lvl is NiveauPara)
                    {
                        DestinationPara =
                            ConditionCollisionPara((lvl as NiveauPara).Structure.Cases, posClone.Y + 1, posClone.X)
                                ? posClone
                                : PosPara;
                        CalculItinerairePara(lvl as NiveauPara);
                    }
                    break;

                case ComportementTypeIA.Destination:
                case ComportementTypeIA.Parcours:
                case ComportementTypeIA.Diapason:
                case ComportementTypeIA.PouvoirJem:
                    if (lvl is NiveauPara) CalculItinerairePara(lvl as NiveauPara);
                    break;
            }
        }

        /// <summary>
        /// Ends the transition once the period update reports completion, re-arming the period for
        /// the next switch.
        /// </summary>
        private void GestionTransition(GameTime gameTime)
        {
            if (PeriodTransitionAttitude.Update(gameTime) && PeriodTransitionAttitude.IsEnd)
            {
                PeriodTransitionAttitude.Init();
                Transition = false;
            }
        }

        /// <summary>
        /// Turns the current behaviour into movement for this frame by consuming Itineraire; every
        /// branch that does not move clears Direction.
        /// </summary>
        private void GestionActions(Joueur joueur, Niveau lvl, GameTime gameTime)
        {
            _actionEnCours.Update(gameTime);
            switch (Comportement)
            {
                case ComportementTypeIA.Suivre:
                case ComportementTypeIA.Agressif:
                case ComportementTypeIA.SuivreClone:
                    bool isProche;
                    bool isLoin;
                    if (Comportement == ComportementTypeIA.SuivreClone)
                    {
                        isProche = (Center - joueur.AsHina.Clone.Center).Length() < DistanceJoueurProche;
                        isLoin = (Center - joueur.AsHina.Clone.Center).Length() > DistanceJoueurLoin;
                    }
                    else
                    {
                        isProche = (Center - joueur.Center).Length() < DistanceJoueurProche;
                        isLoin = (Center - joueur.Center).Length() > DistanceJoueurLoin;
                    }
                    // Only Suivre stops near its target; Agressif and SuivreClone keep closing in.
                    // For example, a player 350 away stops a following AI, at 600 it stays
                    // stopped, and at 750 it sets off again.
                    if (isProche && Comportement == ComportementTypeIA.Suivre)
                    {
                        _arretProximite = true;
                        Direction = new Vector2(0, 0);
                    }
                    else if (isLoin)
                    {
                        _arretProximite = false;
                    }
                    // Moves wait for _actionEnCours, so a hand animation finishes before running
                    // starts.
                    if (!_arretProximite && _actionEnCours.IsEnd && Itineraire.Any())
                    {
                        ItineraireToAction(gameTime, lvl);
                    }
                    else
                    {
                        Direction = new Vector2(0, 0);
                        LastAction = ActionAI.None;
                    }
                    break;
                // Reaching DestinationPara with no moves left ends the trip by switching to
                // Attendre.
                case ComportementTypeIA.Destination:
                    if (_actionEnCours.IsEnd && Itineraire.Any())
                    {
                        ItineraireToAction(gameTime, lvl);
                    }
                    else if (PosPara == DestinationPara)
                    {
                        Comportement = ComportementTypeIA.Attendre;
                        Direction = new Vector2(0, 0);
                    }
                    else
                    {
                        Direction = new Vector2(0, 0);
                    }
                    break;
                // Patrol: follow the route; once it is used up, wait _intervalleParcours and then
                // target the next point. With three points, index 2 wraps to 0.
                case ComportementTypeIA.Parcours:
                    if (_actionEnCours.IsEnd)
                    {
                        if (Itineraire.Any())
                        {
                            // On suit un chemin defini
                            ItineraireToAction(gameTime, lvl);
                        }
                        else
                        {
                            // On est arrivé au point de destination, on attend un peu et on passe au suivant
                            _intervalleParcours.Update(gameTime);
                            if (_intervalleParcours.IsEnd)
                            {
                                _etapeParcours++;
                                if (_etapeParcours >= Parcours.Count)
                                {
                                    _etapeParcours = 0;
                                }
                                DestinationPara = Parcours[_etapeParcours];
                                _intervalleParcours.Init();
                            }
                            else
                            {
                                Direction = new Vector2(0, 0);
                            }
                        }
                    }
                    else
                    {
                        Direction = new Vector2(0, 0);
                    }
                    break;
                // The target is the destination cell's top-left pixel shifted 50 right and 200 up;
                // the AI stops once within 400 of that point.
                case ComportementTypeIA.Diapason:
                    Vector2 dest = DestinationPara.ToVector2()*PapyrusGame.CaseSize;
                    dest = dest.Add(50f, -200f);
                    bool nearly = (Center - dest).Length() < DistanceDiapasonProche;
                    if (!nearly && _actionEnCours.IsEnd && Itineraire.Any())
                    {
                        ItineraireToAction(gameTime, lvl);
                    }
                    else
                    {
                        Direction = new Vector2(0, 0);
                    }
                    break;
                case ComportementTypeIA.PouvoirJem:
                    if (_actionEnCours.IsEnd && Itineraire.Any())
                    {
                        ItineraireToAction(gameTime, lvl);
                    }
                    else
                    {
                        Direction = new Vector2(0, 0);
                    }
                    break;
                case ComportementTypeIA.Inactif:
                    Direction = new Vector2(0, 0);
                    break;
                default:
                    Direction = new Vector2(0, 0);
                    break;
            }
            // While airborne, horizontal intent is cleared whatever the behaviour.
            if (!OnGround) Direction = new Vector2(0, 0);
            // Only these three modes can be switched by sight; the other modes ignore what the AI
            // sees.
            if (Comportement == ComportementTypeIA.Parcours ||
                Comportement == ComportementTypeIA.SuivreClone ||
                Comportement == ComportementTypeIA.Agressif)
            {
                GestionVision(joueur, lvl, gameTime);
            }
        }

        /// <summary>
        /// Priority order: a visible active clone switches to SuivreClone; otherwise a visible
        /// player switches to Agressif. Otherwise the loss-of-sight timer runs, and when it expires
        /// the AI returns to Parcours. Each switch starts a Transition pause.
        /// </summary>
        private void GestionVision(Sprite joueur, Niveau lvl, GameTime gameTime)
        {
            Vision.Update(this);
            // The clone test is skipped while already following the clone, so the player can still
            // take over through the next branch.
            if (Comportement != ComportementTypeIA.SuivreClone && joueur is Hina && (joueur as Hina).CloneActif &&
                Vision.VerifVision(lvl, (joueur as Hina).Clone))
            {
                Transition = true;
                PeriodTransitionAttitude.Init();
                _comportementPassif = Comportement;
                _destinationPassif = DestinationPara;
                Comportement = ComportementTypeIA.SuivreClone;
            }
            else if (Comportement != ComportementTypeIA.Agressif && Vision.VerifVision(lvl, joueur))
            {
                Transition = true;
                PeriodTransitionAttitude.Init();
                _comportementPassif = Comportement;
                _destinationPassif = DestinationPara;
                Comportement = ComportementTypeIA.Agressif;
            }
            else if (Comportement != ComportementTypeIA.Parcours)
            {
                _intervallePerteVision.Update(gameTime);
                if (_intervallePerteVision.IsEnd)
                {
                    Transition = true;
                    PeriodTransitionAttitude.Init();
                    _intervallePerteVision.Init();
                    Comportement = ComportementTypeIA.Parcours;
                }
            }
        }

        /// <summary>
        /// Teleport state machine: SmokeStart → Start → Move → SmokeEnd → End → Wait. Each case
        /// advances at most one step per frame. The smoke list is then updated and pruned.
        /// </summary>
        private void GestionAnimationTeleportation(GameTime gameTime)
        {
            switch (_teleportationStep)
            {
                case TeleportationStep.SmokeStart:
                    var smokeDepart = new SmokeAI();
                    smokeDepart.Initialize();
                    smokeDepart.LoadContent(_texturesSmoke);
                    // Centres the smoke on the AI and aligns its bottom 200 px below the hitbox
                    // bottom.
                    smokeDepart.Position = new Vector2(Center.X - smokeDepart.RectangleSource.Width/2f,
                        Hitbox.Bottom - smokeDepart.RectangleSource.Height + 200);
                    smokeDepart.ChangeAnimation("activity");
                    _smokesAI.Add(smokeDepart);
                    _intervalleDisparitionSmoke.Init();
                    _teleportationStep = TeleportationStep.Start;
                    break;

                case TeleportationStep.Start:
                    // After the departure smoke has played for its period, the body is hidden and
                    // the firefly appears centred on the AI's column, 1.5 cells above the top of
                    // its row.
                    if (_intervalleDisparitionSmoke.Update(gameTime))
                    {
                        Opacity = 0f;
                        _lucioleAI.Opacity = 1f;
                        _lucioleAI.Center = new Vector2((PosPara.X + 0.5f)*PapyrusGame.CaseSize,
                            (PosPara.Y - 1.5f)*PapyrusGame.CaseSize);
                        _teleportationStep = TeleportationStep.Move;
                    }
                    break;

                case TeleportationStep.Move:
                    _lucioleAI.Update(gameTime);
                    // The firefly must have finished its route and also reached its final resting
                    // point before the body is moved.
                    if (_lucioleAI.IsEnd && _lucioleAI.Destination == _lucioleAI.Center)
                    {
                        _teleportationStep = TeleportationStep.SmokeEnd;
                    }
                    break;

                case TeleportationStep.SmokeEnd:
                    // The body jumps to the landing position computed in ItineraireToAction. The
                    // arrival smoke is then placed with the same 200 px offset, relative to the
                    // new hitbox bottom.
                    Center = _destinationTeleportation;
                    _lucioleAI.Opacity = 0f;
                    var smokeArrivee = new SmokeAI();
                    smokeArrivee.Initialize();
                    smokeArrivee.LoadContent(_texturesSmoke);
                    smokeArrivee.Position = new Vector2(Center.X - smokeArrivee.RectangleSource.Width/2f,
                        Center.Y + Hitbox.Height/2f - smokeArrivee.RectangleSource.Height + 200f);
                    smokeArrivee.ChangeAnimation("activity");
                    _smokesAI.Add(smokeArrivee);
                    _intervalleDisparitionSmoke.Init();
                    _teleportationStep = TeleportationStep.End;
                    break;

                case TeleportationStep.End:
                    if (_intervalleDisparitionSmoke.Update(gameTime))
                    {
                        // Restores the energy-based opacity only after the arrival smoke period,
                        // then releases the Wait gate in Update.
                        Opacity = OpaciteGoal;
                        _teleportationStep = TeleportationStep.Wait;
                    }
                    break;
            }

            // Decrementing i after RemoveAt keeps the index on the element that slid into the
            // removed slot.
            for (int i = 0; i < _smokesAI.Count; i++)
            {
                _smokesAI[i].Update(gameTime);
                if (_smokesAI[i].CurrentAnimation == "defaut")
                {
                    _smokesAI.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// The first active diapason pulls the AI toward its cell. Entering this mode saves the
        /// current behaviour and destination. While already in Diapason mode the destination is not
        /// changed. When no diapason is active, the saved state comes back.
        /// </summary>
        private void GestionDiapasons(NiveauPara lvl)
        {
            var isOne = false;
            foreach (Diapason diapason in lvl.Diapasons)
            {
                if (diapason.Active)
                {
                    if (Comportement != ComportementTypeIA.Diapason)
                    {
                        _comportementPassif = Comportement;
                        _destinationPassif = DestinationPara;
                        DestinationPara = new Point((int) (diapason.Center.X/PapyrusGame.CaseSize),
                            (diapason.Hitbox.Bottom - 10)/PapyrusGame.CaseSize);
                        Comportement = ComportementTypeIA.Diapason;
                    }
                    isOne = true;
                    break;
                }
            }
            if (Comportement == ComportementTypeIA.Diapason && !isOne)
            {
                Comportement = _comportementPassif;
                DestinationPara = _destinationPassif;
            }
        }

        /// <summary>
        /// Jem's active power draws the AI to the power cell unless it is in Destination mode or
        /// PouvoirJemAffect is off. The previous state is saved on entry and restored on exit.
        /// </summary>
        private void GestionPourvoirJem(Jem jem)
        {
            if (jem.PouvoirActif && Comportement != ComportementTypeIA.PouvoirJem)
            {
                if (Comportement == ComportementTypeIA.Destination || !PouvoirJemAffect) return;
                if ((Center - (jem.PouvoirCase.ToVector2()*PapyrusGame.CaseSize)).Length() < DistanceBulleMusicale)
                {
                    // When the power is active but PouvoirNow is not set, the bubble is reset as
                    // the AI takes over.
                    if (!jem.PouvoirNow) jem.ResetBulle();
                    _comportementPassif = Comportement;
                    _destinationPassif = DestinationPara;
                    DestinationPara = jem.PouvoirCase;
                    Comportement = ComportementTypeIA.PouvoirJem;
                }
            }
            else if (Comportement == ComportementTypeIA.PouvoirJem)
            {
                // Follows the power cell every frame in case it moves.
                DestinationPara = jem.PouvoirCase;
                // Leaves when the power stops, or when the AI stands in the power cell with its
                // centre X exactly on the cell's centre line (within float.Epsilon).
                if (!jem.PouvoirActif || (PosPara == jem.PouvoirCase && Math.Abs(Center.X - (jem.PouvoirCase.X + 0.5f)*PapyrusGame.CaseSize) < float.Epsilon))
                {
                    jem.ResetBulle();
                    Comportement = _comportementPassif;
                    DestinationPara = _destinationPassif;
                }
            }
        }

        /// <summary>
        /// Outside aggression, animation follows motion: falling if airborne and moving down,
        /// running if moving sideways, otherwise waiting.
        /// </summary>
        protected override void UpdateAnimation(GameTime gameTime)
        {
            base.UpdateAnimation(gameTime);
            if (!IsAggressif)
            {
                if (!OnGround && VerticalSpeed > 0)
                    ChangeAnimation("chute");
                else if (Math.Abs(Direction.X) > float.Epsilon)
                    ChangeAnimation("courir");
                else
                    ChangeAnimation("attente");
            }
            else
            {
                // When aggressive, starting to run from "attente" first plays "sortir_main", and
                // stopping after running or falling first plays "ranger_main". Each sets
                // _actionEnCours to that animation's length, so GestionActions holds movement
                // until it ends.
                if (!OnGround && VerticalSpeed > 0)
                    ChangeAnimation("chute");
                else if (Math.Abs(Direction.X) > float.Epsilon)
                {
                    if (CurrentAnimation == "attente")
                    {
                        ChangeAnimation("sortir_main");
                        _actionEnCours = new Period(Animations["sortir_main"].TotalTime);
                        _actionEnCours.Init();
                    }
                    else ChangeAnimation("courir");
                }
                else
                {
                    if (CurrentAnimation == "courir" || CurrentAnimation == "chute")
                    {
                        ChangeAnimation("ranger_main");
                        _actionEnCours = new Period(Animations["ranger_main"].TotalTime);
                        _actionEnCours.Init();
                    }
                    else ChangeAnimation("attente");
                }
            }
        }

        /// <summary>
        /// Faces the player whenever there is no route, or when the next move is None or
        /// Teleportation; otherwise the base orientation from Direction is used.
        /// </summary>
        protected override void DirectionToOrientation()
        {
            if (Itineraire.Any())
            {
                ActionAI action = Itineraire.First().Action;
                if (action == ActionAI.None || action == ActionAI.Teleportation)
                {
                    Orientation = _positionRelativeJoueur.X < 0 ? Orientation.Left : Orientation.Right;
                }
                else
                {
                    base.DirectionToOrientation();
                }
            }
            else
            {
                Orientation = _positionRelativeJoueur.X < 0 ? Orientation.Left : Orientation.Right;
            }
        }

        /// <summary>
        /// Route building over several frames through Step: Wait starts a calculation, Calcul
        /// advances it, End copies the result. Because the three checks run in sequence, a
        /// calculation that finishes at once completes within a single call.
        /// </summary>
        private void CalculItinerairePara(NiveauPara lvl)
        {
            if (Step == PathfinderStep.Wait)
            {
                // A new destination starts a calculation immediately; an unchanged one is
                // recalculated only after _intervallePathfinding ends.
                if (_lastArrive != DestinationPara || _intervallePathfinding.IsEnd)
                {
                    Pathfinder = new PathfinderAI(lvl.Structure.Cases, this);
                    Pathfinder.Initialize(PosPara, DestinationPara);
                    _intervallePathfinding.Init();
                    // If the pathfinder is not ready, Step stays Wait and _lastArrive stays
                    // unchanged, so a changed destination retries on the next call.
                    if (Pathfinder.IsReady)
                    {
                        _lastArrive = DestinationPara;
                        Step = PathfinderStep.Calcul;
                    }
                }
            }
            if (Step == PathfinderStep.Calcul)
            {
                // CalculateRoute may need several calls; Step changes only once it returns true.
                if (Pathfinder.CalculateRoute()) Step = PathfinderStep.End;
            }
            if (Step == PathfinderStep.End)
            {
                Itineraire = Pathfinder.GetRoute();
                // Drops a leading move whose destination is the current cell so the AI does not
                // walk to where it already is.
                if (Itineraire.Any() && Itineraire[0].Destination == PosPara) Itineraire.RemoveAt(0);
                Step = PathfinderStep.Wait;
            }
        }

        /// <summary>
        /// Consumes finished moves in a loop so that several quick ones can clear in one frame. It
        /// stops at the first move that still needs time. Nothing happens on a NiveauReel.
        /// </summary>
        private void ItineraireToAction(GameTime gameTime, Niveau lvl)
        {
            if (lvl is NiveauReel) return;
            var next = true;
            while (next && Itineraire.Any())
            {
                next = false;
                MoveAI etape = Itineraire.First();

                switch (etape.Action)
                {
                        // Deplacement en xx
                    case ActionAI.Droite:
                    case ActionAI.Gauche:
                        if ((etape.Modif.X < 0 && etape.Action == ActionAI.Gauche) ||
                            (etape.Modif.X > 0 && etape.Action == ActionAI.Droite))
                        {
                            // Déplacement sur une même plateforme
                            Destination = new Vector2(etape.Destination.X*PapyrusGame.CaseSize + PapyrusGame.CaseWidthHalf, Center.Y);
                            // Walks toward the centre of the target column at the current height;
                            // the move counts as done on arrival or while airborne.
                            next = ToDestinationLinear(gameTime) || !OnGround;
                            // If the resulting direction points away from the move, for example
                            // when the centre is already past the target column, the move is
                            // treated as done.
                            if (Math.Sign(Direction.X) != Math.Sign(etape.Modif.X)) next = true;
                        }
                        else
                            // Changement de plateforme sur le cote
                            next = true;
                        break;

                        // Deplacement en yy
                    case ActionAI.Tomber:
                        // Reduction de la case et tomber au bord
                        Destination = new Vector2(etape.Destination.X*PapyrusGame.CaseSize + PapyrusGame.CaseWidthHalf, Center.Y);
                        ToDestinationLinear(gameTime);
                        next = Hitbox.Bottom >= etape.Destination.Y*PapyrusGame.CaseSize + PapyrusGame.CaseSize;
                        break;

                    case ActionAI.Teleportation:
                        // Done once standing in the target cell. Otherwise, when no teleport is
                        // running, it freezes, stores a landing centre with the hitbox bottom on
                        // the bottom edge of the destination row, and routes the firefly from two
                        // rows above the move's start point.
                        next = PosPara == etape.Destination;
                        if (!next && _teleportationStep == TeleportationStep.Wait)
                        {
                            Direction = new Vector2(0, 0);
                            _destinationTeleportation = new Vector2(etape.Destination.X*PapyrusGame.CaseSize + PapyrusGame.CaseWidthHalf,
                                etape.Destination.Y*PapyrusGame.CaseSize + PapyrusGame.CaseSize - Hitbox.Height/2);
                            _lucioleAI.InitPathfinding(lvl as NiveauPara, new Point(etape.Point.X, etape.Point.Y - 2),
                                new Point(etape.Destination.X, etape.Destination.Y));
                            _teleportationStep = TeleportationStep.SmokeStart;
                        }
                        break;

                    default:
                        next = true;
                        break;
                }

                if (next)
                {
                    // LastAction records the most recently completed move type.
                    LastAction = etape.Action;
                    Itineraire.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Cells the AI's body collides with: Plein and Barriere.
        /// </summary>
        public override bool ConditionCollisionPara(Case[][] cases, int i, int j)
        {
            return cases[i][j] == Case.Plein || cases[i][j] == Case.Barriere;
        }

        /// <summary>
        /// Pathfinding also treats Object cells as blocking, on top of the body's collision cells.
        /// </summary>
        public static bool ConditionCollisionPathfinding(Case[][] cases, int i, int j)
        {
            return cases[i][j] == Case.Plein || cases[i][j] == Case.Object || cases[i][j] == Case.Barriere;
        }

        /// <summary>
        /// Smokes and the firefly are drawn after the body, so they appear on top of it.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (!Enabled) return;
            base.Draw(spriteBatch);
            foreach (SmokeAI smoke in _smokesAI)
            {
                smoke.Draw(spriteBatch);
            }
            _lucioleAI.Draw(spriteBatch);
        }

        #region types

        public enum ActionAI
        {
            None,
            Droite,
            Gauche,
            Tomber,
            Teleportation
        }

        private enum TeleportationStep
        {
            Wait,
            SmokeStart,
            Start,
            Move,
            SmokeEnd,
            End
        }

        public enum PathfinderStep
        {
            Wait,
            Calcul,
            End
        }

        /// <summary>
        /// A grid move whose action is derived from its step vector Modif.
        /// </summary>
        public class MoveAI : Move<ActionAI>
        {
            public MoveAI(Point p, Point m) : base(p, m)
            {
            }

            public override ActionAI Action
            {
                get
                {
                    // Zero means None; unit left, right and down map to walking or falling. Any
                    // other vector, such as (0, -1) or (3, 2), is a Teleportation.
                    if (Modif == Point.Zero) return ActionAI.None;
                    if (Modif == new Point(-1, 0)) return ActionAI.Gauche;
                    if (Modif == new Point(1, 0)) return ActionAI.Droite;
                    if (Modif == new Point(0, 1)) return ActionAI.Tomber;
                    return ActionAI.Teleportation;
                }
            }
        }

        /// <summary>
        /// One-shot smoke effect. When its animation ends it switches to "defaut", which hides it
        /// and marks it for removal in GestionAnimationTeleportation.
        /// </summary>
        private class SmokeAI : AnimSprite
        {
            public const int IntervalleDisparitionSmoke = 510;

            public SmokeAI()
            {
                Animations.Add("activity", new Animation(0, 34, 30, false));
                CurrentAnimation = "activity";
            }

            public void LoadContent(Texture2DSplit texture)
            {
                // All smokes share the AI's single split texture.
                TextureSplit = texture;
                NbFrames = new Point(5, 2);
            }

            protected override void UpdateAnimation(GameTime gameTime)
            {
                base.UpdateAnimation(gameTime);
                if (Animations["activity"].IsEnd) CurrentAnimation = "defaut";
            }

            public override void Draw(SpriteBatch spriteBatch)
            {
                if (CurrentAnimation == "activity") base.Draw(spriteBatch);
            }
        }

        /// <summary>
        /// Firefly that travels cell by cell along its own pathfinder route during a teleport;
        /// IsEnd reports that the route has been used up.
        /// </summary>
        public class LucioleAI : GameObject
        {
            public LucioleAI()
            {
                Itineraire = new List<MoveLucioleAI>();
                // Starting with IsEnd true keeps ItineraireToAction idle until InitPathfinding is
                // called.
                IsEnd = true;
            }

            private PathfinderLucioleAI Pathfinder { get; set; }
            private List<MoveLucioleAI> Itineraire { get; set; }

            public bool IsEnd { get; set; }

            public override float Speed => 1.5f;

            public override void LoadContent(ContentLibrary ressources)
            {
                base.LoadContent(ressources, "ai-luciole", 1, 1);
            }

            /// <summary>
            /// Route steps set Destination first, then the linear move runs again, so once the
            /// route is done it keeps gliding to the final point.
            /// </summary>
            public override void Update(GameTime gameTime)
            {
                ItineraireToAction(gameTime);
                ToDestinationLinear(gameTime);
                base.Update(gameTime);
            }

            /// <summary>
            /// Unlike the AI's own pathfinding, the whole route is calculated in this one call.
            /// </summary>
            public void InitPathfinding(NiveauPara lvl, Point depart, Point destination)
            {
                Pathfinder = new PathfinderLucioleAI(lvl.Structure.Cases);
                Pathfinder.Initialize(depart, destination);
                Pathfinder.CalculateRoute();
                Itineraire = Pathfinder.GetRoute();
                IsEnd = false;
            }

            /// <summary>
            /// Each move aims at the centre of its target cell, and finished moves are consumed in
            /// a loop like the AI's. When none remain, the target becomes the horizontal centre and
            /// bottom edge of the finish cell, and IsEnd is set.
            /// </summary>
            public void ItineraireToAction(GameTime gameTime)
            {
                if (IsEnd) return;
                var next = true;
                while (next && Itineraire.Any())
                {
                    next = false;
                    MoveLucioleAI etape = Itineraire.First();

                    switch (etape.Action)
                    {
                        case ActionLucioleAI.Droite:
                        case ActionLucioleAI.Gauche:
                        case ActionLucioleAI.Haut:
                        case ActionLucioleAI.Bas:
                            Destination = (etape.Destination.ToVector2().Add(0.5f))*PapyrusGame.CaseSize;
                            next = ToDestinationLinear(gameTime);
                            break;

                        default:
                            next = true;
                            break;
                    }

                    if (next)
                    {
                        Itineraire.RemoveAt(0);
                    }
                }

                if (!Itineraire.Any())
                {
                    Destination = new Vector2(Pathfinder.Finish.X*PapyrusGame.CaseSize + PapyrusGame.CaseWidthHalf, Pathfinder.Finish.Y*PapyrusGame.CaseSize + PapyrusGame.CaseSize);
                    IsEnd = true;
                }
            }

            public override void Draw(SpriteBatch spriteBatch)
            {
                // Hidden once the firefly sits on its destination.
                if (Destination != Position) base.Draw(spriteBatch);
            }

            public enum ActionLucioleAI
            {
                None,
                Droite,
                Gauche,
                Haut,
                Bas
            }

            public class MoveLucioleAI : Move<ActionLucioleAI>
            {
                public MoveLucioleAI(Point p, Point m) : base(p, m)
                {
                }

                public override ActionLucioleAI Action
                {
                    get
                    {
                        // Only the four unit steps are actions; anything else maps to None and is
                        // skipped by ItineraireToAction's default branch.
                        if (Modif == new Point(-1, 0)) return ActionLucioleAI.Gauche;
                        if (Modif == new Point(1, 0)) return ActionLucioleAI.Droite;
                        if (Modif == new Point(0, -1)) return ActionLucioleAI.Haut;
                        if (Modif == new Point(0, 1)) return ActionLucioleAI.Bas;
                        return ActionLucioleAI.None;
                    }
                }
            }
        }

        #endregion
    }
}
