/*
 * Contract for bonus logic driven by two buttons: call setup first, then startBonus.
 */
using System;
using UnityEngine;
using MelriRia.Bonuses;

public interface ITwoButtonsBonusLogics {

    void setup(int score, tk2dUIItem leftButton, tk2dUIItem rightButton, System.Action onClose);

    void startBonus();
}
