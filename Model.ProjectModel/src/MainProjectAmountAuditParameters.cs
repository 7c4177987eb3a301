/*
 * Defines the fixed set of amount-audit field keys, each mapped to the same name without its
 * "textBox" or "numericEdit" prefix. Each instance builds its own dictionary of 33 entries in the
 * constructor.
 */
using System.Collections.Generic;


namespace Model.ProjectModel
{
    public class MainProjectAmountAuditParameters
    {
        /// <summary>
        /// The key prefix carries meaning. MainProjectAmountAuditEntity gives keys starting with
        /// "numericEdit" a default of "0" and forces their loaded values to numbers, while
        /// "textBox" keys default to an empty string. Adding an entry here adds a field to every
        /// new audit entity.
        /// </summary>
        public Dictionary<string, string> AmountAuditNameDictionary = new Dictionary<string, string>();
        public MainProjectAmountAuditParameters()
        {
            // Begin and end dates are kept as separate day, month and year text fields, so they
            // get empty defaults and no numeric check on load.
            AmountAuditNameDictionary["textBoxConstructionEndDateDay"] = "ConstructionEndDateDay";
            AmountAuditNameDictionary["textBoxConstructionEndDateMonth"] = "ConstructionEndDateMonth";
            AmountAuditNameDictionary["textBoxConstructionEndDateYear"] = "ConstructionEndDateYear";
            AmountAuditNameDictionary["textBoxConstructionBeginDateDay"] = "ConstructionBeginDateDay";
            AmountAuditNameDictionary["textBoxConstructionBeginDateMonth"] = "ConstructionBeginDateMonth";
            AmountAuditNameDictionary["textBoxConstructionBeginDateYear"] = "ConstructionBeginDateYear";

            // The eighteen numeric fields form three groups of six, for construction,
            // implementation and supervision. Each group uses the same six suffixes, though in a
            // different order within each group.
            AmountAuditNameDictionary["numericEditConstructionHard"] = "ConstructionHard";
            AmountAuditNameDictionary["numericEditConstructionSoilGravel"] = "ConstructionSoilGravel";
            AmountAuditNameDictionary["numericEditConstructionHill"] = "ConstructionHill";
            AmountAuditNameDictionary["numericEditConstructionPlain"] = "ConstructionPlain";
            AmountAuditNameDictionary["numericEditConstructionManTransport"] = "ConstructionManTransport";
            AmountAuditNameDictionary["numericEditConstructionCarTransport"] = "ConstructionCarTransport";

            AmountAuditNameDictionary["numericEditImplementHard"] = "ImplementHard";
            AmountAuditNameDictionary["numericEditImplementManTransport"] = "ImplementManTransport";
            AmountAuditNameDictionary["numericEditImplementCarTransport"] = "ImplementCarTransport";
            AmountAuditNameDictionary["numericEditImplementSoilGravel"] = "ImplementSoilGravel";
            AmountAuditNameDictionary["numericEditImplementPlain"] = "ImplementPlain";
            AmountAuditNameDictionary["numericEditImplementHill"] = "ImplementHill";

            AmountAuditNameDictionary["numericEditSupervisionHard"] = "SupervisionHard";
            AmountAuditNameDictionary["numericEditSupervisionManTransport"] = "SupervisionManTransport";
            AmountAuditNameDictionary["numericEditSupervisionCarTransport"] = "SupervisionCarTransport";
            AmountAuditNameDictionary["numericEditSupervisionSoilGravel"] = "SupervisionSoilGravel";
            AmountAuditNameDictionary["numericEditSupervisionHill"] = "SupervisionHill";
            AmountAuditNameDictionary["numericEditSupervisionPlain"] = "SupervisionPlain";

            // The remaining nine text fields give a direction, a unit or department, and a
            // signature for each of the three parties.
            AmountAuditNameDictionary["textBoxConstructionDirection"] = "ConstructionDirection";
            AmountAuditNameDictionary["textBoxSupervisionDirection"] = "SupervisionDirection";
            AmountAuditNameDictionary["textBoxImplementDirection"] = "ImplementDirection";

            AmountAuditNameDictionary["textBoxImplementDepartMent"] = "ImplementDepartMent";
            AmountAuditNameDictionary["textBoxSupervisionUnit"] = "SupervisionUnit";
            AmountAuditNameDictionary["textBoxConstructionUnit"] = "ConstructionUnit";

            AmountAuditNameDictionary["textBoxImplementSignature"] = "ImplementSignature";
            AmountAuditNameDictionary["textBoxSupervisionSignature"] = "SupervisionSignature";
            AmountAuditNameDictionary["textBoxConstructionSignature"] = "ConstructionSignature";
        }
    }
}
