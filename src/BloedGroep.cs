/*
 * Lists the eight ABO and Rhesus blood types, each with a fixed integer value and a Dutch display
 * text in its Description attribute.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace MedDossier
{
    [Serializable]
    public enum BloedGroep // bloedgroepen met omschrijving
    {
        /// <summary>
        /// Explicit values keep each member's number stable even if members are reordered.
        /// </summary>
        [Description("A Positief")]
        APos = 0,       //A+
        [Description("A Negatief")]
        ANeg = 1,       //A-
        [Description("B Positief")]
        BPos = 2,       // B+
        [Description("B Negatief")]
        BNeg = 3,       // B-
        [Description("AB Positief")]
        ABPos = 4,      // AB+
        [Description("AB Negatief")]
        ABNeg = 5,      // AB-
        [Description("O Positief")]
        OPos = 6,       // O+
        [Description("O Negatief")]
        ONeg = 7        // O-
    }
}
