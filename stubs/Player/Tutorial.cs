// The tutorial messages the game scene gives TutorialManager: each in English and Spanish, for
// mouse and keyboard and for a controller.
using System.Collections.Generic;

static class Tutorial
{
    static readonly string[][] s_texts =
    {
        new[] { "movement", "Move with WASD and look around with the mouse.", "Move with the left stick and look with the right stick.", "Muévete con WASD y mira con el ratón.", "Muévete con el stick izquierdo y mira con el derecho." },
        new[] { "lookStars", "Look up at the sky and press E.", "Look up at the sky and press A.", "Mira al cielo y pulsa E.", "Mira al cielo y pulsa A." },
        new[] { "selectStar", "Look at a star and press E to select it.", "Move between stars and press A to select one.", "Mira una estrella y pulsa E para elegirla.", "Muévete entre estrellas y pulsa A para elegir una." },
        new[] { "joinStars", "Select another star to join them.", "Select another star to join them.", "Elige otra estrella para unirlas.", "Elige otra estrella para unirlas." },
        new[] { "deselectStar", "Press E on the selected star to let it go.", "Press A on the selected star to let it go.", "Pulsa E sobre la estrella elegida para soltarla.", "Pulsa A sobre la estrella elegida para soltarla." },
        new[] { "deleteStar", "Press Backspace on a star to remove it.", "Press B on a star to remove it.", "Pulsa Retroceso sobre una estrella para quitarla.", "Pulsa B sobre una estrella para quitarla." },
        new[] { "exitStars", "A constellation! Walk to step away from the sky.", "A constellation! Hold B to step away from the sky.", "¡Una constelación! Camina para alejarte del cielo.", "¡Una constelación! Mantén B para alejarte del cielo." },
        new[] { "talkNPC", "Look at the visitor and press E to talk.", "Look at the visitor and press A to talk.", "Mira al visitante y pulsa E para hablar.", "Mira al visitante y pulsa A para hablar." },
        new[] { "constellation", "Join stars into a shape the sky knows.", "Join stars into a shape the sky knows.", "Une estrellas en una forma que el cielo conozca.", "Une estrellas en una forma que el cielo conozca." },
        new[] { "answer", "Talk to the visitor to give the stars' answer.", "Talk to the visitor to give the stars' answer.", "Habla con el visitante para dar la respuesta de las estrellas.", "Habla con el visitante para dar la respuesta de las estrellas." },
        new[] { "ritual", "The stone glows. Look down at it and press E.", "The stone glows. Look down at it and press A.", "La piedra brilla. Mírala y pulsa E.", "La piedra brilla. Mírala y pulsa A." },
    };

    public static IEnumerable<KeyValuePair<string, string>> Lines
    {
        get
        {
            string[] suffixes = { "_EN", "_controller_EN", "_ES", "_controller_ES" };
            foreach (string[] t in s_texts)
                for (int i = 0; i < 4; i++)
                    yield return new KeyValuePair<string, string>("m_" + t[0] + "Text" + suffixes[i], t[i + 1]);
        }
    }
}
