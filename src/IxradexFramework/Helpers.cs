using System;

namespace IxradexFramework.Helpers
{
    public enum MoveDirection
    {
        Idle,
        Up,
        Right,
        Down,
        Left
    }

    public static class MathHelpers
    {
        private static readonly Random _random = new Random();

        /// <summary>
        /// A whole number from min to max, both ends included.
        /// </summary>
        public static int GetRandomNumber(int min, int max)
        {
            return _random.Next(min, max + 1);
        }

        public static float GetRandomNumber(float min, float max)
        {
            return min + (float)_random.NextDouble() * (max - min);
        }

        /// <summary>
        /// How many percent of total the part is.
        /// </summary>
        public static float Percent(float total, float part)
        {
            return part * 100f / total;
        }
    }

    public static class DisplayHelper
    {
        /// <summary>
        /// The screens' canvases scale themselves in this build, so there is no scale to keep.
        /// </summary>
        public static void UpdateScreenSacle()
        {
        }
    }

    public static class GestHelpers
    {
        /// <summary>
        /// Pixels a finger travels before the move counts as a swipe.
        /// </summary>
        public const float SwipeTolerance = 30f;
    }
}
