using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Elsalix.Rooster.View.UserControls.DialogControls
{
    /// <summary>
    /// Animates a double from a value to another along one of Robert Penner's easing equations
    /// </summary>
    public class PennerDoubleAnimation : DoubleAnimationBase
    {
        #region Equations

        public enum Equations
        {
            // Quadratic ease-in: slow at first, ever faster up to the target
            QuadraticEaseUpTowards
        }

        #endregion

        #region Dependency Properties

        public static readonly DependencyProperty EquationProperty = DependencyProperty.Register(
            "Equation", typeof(Equations), typeof(PennerDoubleAnimation), new PropertyMetadata(Equations.QuadraticEaseUpTowards));

        public static readonly DependencyProperty FromProperty = DependencyProperty.Register(
            "From", typeof(double), typeof(PennerDoubleAnimation), new PropertyMetadata(0.0));

        public static readonly DependencyProperty ToProperty = DependencyProperty.Register(
            "To", typeof(double), typeof(PennerDoubleAnimation), new PropertyMetadata(0.0));

        public Equations Equation
        {
            get { return (Equations)GetValue(EquationProperty); }
            set { SetValue(EquationProperty, value); }
        }

        public double From
        {
            get { return (double)GetValue(FromProperty); }
            set { SetValue(FromProperty, value); }
        }

        public double To
        {
            get { return (double)GetValue(ToProperty); }
            set { SetValue(ToProperty, value); }
        }

        #endregion

        #region Construction

        public PennerDoubleAnimation()
        {
        }

        public PennerDoubleAnimation(Equations equation, double from, double to, TimeSpan duration)
        {
            Equation = equation;
            From = from;
            To = to;
            Duration = new Duration(duration);
        }

        #endregion

        #region DoubleAnimationBase

        protected override double GetCurrentValueCore(double defaultOriginValue, double defaultDestinationValue, AnimationClock animationClock)
        {
            // CurrentProgress is null when the clock is not active; that counts as the start and
            // yields From.
            double t = animationClock.CurrentProgress ?? 0.0;
            double change = To - From;

            switch (Equation)
            {
                case Equations.QuadraticEaseUpTowards:
                default:
                    // From and To are used as set and the base values passed in are ignored, so
                    // with both left at 0 the value stays 0. Example: From 0, To 100 gives 25 at t
                    // 0.5 and 100 at t 1.
                    return From + change * t * t;
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            // Freezable clones into a fresh instance; the dependency property values are copied
            // onto it.
            return new PennerDoubleAnimation();
        }

        #endregion
    }
}
