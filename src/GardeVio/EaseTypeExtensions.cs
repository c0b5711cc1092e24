/*
 * Converts EaseType to DOTween's Ease by name; a name DOTween lacks makes Enum.Parse throw.
 */
using System;
using DG.Tweening;

namespace GardeVio
{
    public static class EaseTypeExtensions
    {
        public static Tweener SetEase(this Tweener t, EaseType easeType)
        {
            return t.SetEase((Ease)Enum.Parse(typeof(Ease), easeType.ToString()));
        }
    }
}
