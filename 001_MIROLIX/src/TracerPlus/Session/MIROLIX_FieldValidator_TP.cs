/*
 * Holds one validation rule of a session field and saves it to, or restores it from, a "validator"
 * XML element. The constructor fixes the rule type. readXML then reads the flags and turns the
 * value attribute into the runtime type that rule needs, using the owner field's session to turn a
 * stored field index back into a field object. toXML does the reverse, writing a field as its
 * FieldIndex and numbers in the invariant culture, so a written element reads back to the same
 * Value for the same type.
 */
using System;
using System.Globalization;
using System.Xml;

using MIROLIX.Helpers;

namespace MIROLIX.TracerPlus.Session
{
    /// <summary>
    /// One validation rule of a field. Value holds what the rule type needs: a double for the
    /// min/max value and length rules, an eMIROLIX_BarcodeType for BarcodeType, the field to match
    /// for MustMatchField.
    /// </summary>
    public class MIROLIX_FieldValidator_TP
    {
        #region Constants
        /// <summary>
        /// Element name written by toXML; readXML takes whatever node the caller passes and does
        /// not check its name.
        /// </summary>
        private const string XML_ELE_VALIDATOR = "validator";
        private const string XML_ATTRIB_TYPE = "type";
        /// <summary>
        /// Holds the rule's operand as text; how it is parsed depends on the rule type.
        /// </summary>
        private const string XML_ATTRIB_VALUE = "value";
        private const string XML_ATTRIB_OPERATOR = "operator";
        private const string XML_ATTRIB_VALIDATEIMMEDIATELY = "validateimmediately";
        private const string XML_ATTRIB_IGNOREBLANKDATA = "ignoreblankdata";
        private const string XML_ATTRIB_SILENTERROR = "silenterror";
        private const string XML_ATTRIB_SUBMITONERROR = "submitonerror";
        private const string XML_ATTRIB_NOSOUNDONERROR = "nosoundonerror";
        #endregion

        #region Member Variables
        /// <summary>
        /// Set by the constructor, not by readXML, yet readXML switches on it to parse value, so it
        /// must be right before readXML runs.
        /// </summary>
        private eMIROLIX_ValidationType m_eValidationType;
        /// <summary>
        /// Used only to reach the session that turns a stored field index into a field for
        /// MustMatchField.
        /// </summary>
        private MIROLIX_Field_TP m_pOwner;
        /// <summary>
        /// Runtime type follows the rule: double, eMIROLIX_BarcodeType, MIROLIX_Field_TP or, for
        /// any other type, the raw string; setting ValidationType later does not convert it.
        /// </summary>
        private object m_pValue;
        /// <summary>
        /// Equal is also the readXML default when operator is absent, so a new validator and one
        /// read without that attribute agree.
        /// </summary>
        private eMIROLIX_ValidationOperator m_eValidationOperator = eMIROLIX_ValidationOperator.Equal;
        private bool m_bValidateImmediately;
        private bool m_bIgnoreBlankData;
        private bool m_bSilentError;
        private bool m_bSubmitOnError;
        private bool m_bNoSoundOnError;
        #endregion

        /// <summary>
        /// The owner is the field validated; its session resolves a field to match when reading.
        /// </summary>
        public MIROLIX_FieldValidator_TP(eMIROLIX_ValidationType eValidationType, MIROLIX_Field_TP pOwner)
        {
            m_eValidationType = eValidationType;
            m_pOwner = pOwner;
        }

        #region Properties
        public eMIROLIX_ValidationType ValidationType
        {
            get { return m_eValidationType; }
            set { m_eValidationType = value; }
        }

        public object Value
        {
            get { return m_pValue; }
            set { m_pValue = value; }
        }

        public eMIROLIX_ValidationOperator ValidationOperator
        {
            get { return m_eValidationOperator; }
            set { m_eValidationOperator = value; }
        }

        public bool ValidateImmediately
        {
            get { return m_bValidateImmediately; }
            set { m_bValidateImmediately = value; }
        }

        public bool IgnoreBlankData
        {
            get { return m_bIgnoreBlankData; }
            set { m_bIgnoreBlankData = value; }
        }

        public bool SilentError
        {
            get { return m_bSilentError; }
            set { m_bSilentError = value; }
        }

        public bool SubmitOnError
        {
            get { return m_bSubmitOnError; }
            set { m_bSubmitOnError = value; }
        }

        public bool NoSoundOnError
        {
            get { return m_bNoSoundOnError; }
            set { m_bNoSoundOnError = value; }
        }
        #endregion

        #region XML
        /// <summary>
        /// Reads everything but the type, which the caller passed to the constructor. Value is
        /// restored with the runtime type its rule needs; a missing value stays null.
        /// </summary>
        public void readXML(XmlNode xmlNode)
        {
            // A null node leaves every setting as it was.
            if (xmlNode == null)
                return;
            ValidationOperator = (eMIROLIX_ValidationOperator)MIROLIX_XmlHelper.AttributeAsEnum(xmlNode, XML_ATTRIB_OPERATOR,
                typeof(eMIROLIX_ValidationOperator), eMIROLIX_ValidationOperator.Equal);
            // Each flag missing from the element becomes false, overwriting any earlier value.
            ValidateImmediately = MIROLIX_XmlHelper.AttributeAsBool(xmlNode, XML_ATTRIB_VALIDATEIMMEDIATELY, false);
            IgnoreBlankData = MIROLIX_XmlHelper.AttributeAsBool(xmlNode, XML_ATTRIB_IGNOREBLANKDATA, false);
            SilentError = MIROLIX_XmlHelper.AttributeAsBool(xmlNode, XML_ATTRIB_SILENTERROR, false);
            SubmitOnError = MIROLIX_XmlHelper.AttributeAsBool(xmlNode, XML_ATTRIB_SUBMITONERROR, false);
            NoSoundOnError = MIROLIX_XmlHelper.AttributeAsBool(xmlNode, XML_ATTRIB_NOSOUNDONERROR, false);

            // The null default tells a missing attribute from an empty one: an empty value still
            // reaches the switch, where a number rule fails to parse it and a string rule stores
            // "".
            string sValue = MIROLIX_XmlHelper.AttributeAsString(xmlNode, XML_ATTRIB_VALUE, null);
            if (sValue == null)
                return;
            switch (ValidationType)
            {
                case eMIROLIX_ValidationType.MinValue:
                case eMIROLIX_ValidationType.MaxValue:
                case eMIROLIX_ValidationType.MinLen:
                case eMIROLIX_ValidationType.MaxLen:
                    double dValue;
                    // The invariant culture matches toXML, so "2.5" reads as 2.5 on any machine;
                    // text that does not parse leaves Value as it was.
                    if (Double.TryParse(sValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue))
                        Value = dValue;
                    break;
                case eMIROLIX_ValidationType.BarcodeType:
                    // Reads the same attribute again as an enum name, with AllCodes as the
                    // helper's default.
                    Value = MIROLIX_XmlHelper.AttributeAsEnum(xmlNode, XML_ATTRIB_VALUE,
                        typeof(eMIROLIX_BarcodeType), eMIROLIX_BarcodeType.AllCodes);
                    break;
                case eMIROLIX_ValidationType.MustMatchField:
                    // The value is a FieldIndex, as toXML writes it; -1 when absent skips the
                    // lookup, as does an owner without a session.
                    int nFieldIndex = MIROLIX_XmlHelper.AttributeAsInt(xmlNode, XML_ATTRIB_VALUE, -1);
                    if (nFieldIndex >= 0 && m_pOwner != null && m_pOwner.Session != null)
                    {
                        // Looked up first; addField with the same index runs only when nothing is
                        // found, so an index the session does not hold yet is added rather than
                        // dropped.
                        MIROLIX_Field_TP pField = (MIROLIX_Field_TP)m_pOwner.Session.getFieldByFieldIndex(nFieldIndex);
                        if (pField == null)
                            pField = (MIROLIX_Field_TP)m_pOwner.Session.addField(nFieldIndex);
                        Value = pField;
                    }
                    break;
                default:
                    // Any other rule type keeps the raw text as Value.
                    Value = sValue;
                    break;
            }
        }

        /// <summary>
        /// Writes one validator element with its type; a field to match is written by its
        /// FieldIndex, numbers in the invariant culture.
        /// </summary>
        public void toXML(XmlWriter xmlDest)
        {
            xmlDest.WriteStartElement(XML_ELE_VALIDATOR);
            // The type goes out as its enum name; readXML does not read it, so whoever builds the
            // validator from this element must pass it to the constructor.
            xmlDest.WriteAttributeString(XML_ATTRIB_TYPE, ValidationType.ToString());
            // Checked before the general case because a field must be saved by its index, not as
            // Convert.ToString of the object.
            if (Value is MIROLIX_Field_TP)
                xmlDest.WriteAttributeString(XML_ATTRIB_VALUE, ((MIROLIX_Field_TP)Value).FieldIndex.ToString());
            else if (Value != null)
                xmlDest.WriteAttributeString(XML_ATTRIB_VALUE, Convert.ToString(Value, CultureInfo.InvariantCulture));
            xmlDest.WriteAttributeString(XML_ATTRIB_OPERATOR, ValidationOperator.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_VALIDATEIMMEDIATELY, ValidateImmediately.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_IGNOREBLANKDATA, IgnoreBlankData.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_SILENTERROR, SilentError.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_SUBMITONERROR, SubmitOnError.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_NOSOUNDONERROR, NoSoundOnError.ToString());
            xmlDest.WriteEndElement();
        }
        #endregion
    }
}
