using System;
using System.ComponentModel;
using System.Xml;

using MIROLIX.Helpers;

namespace MIROLIX.TracerPlus.Session
{
    /// <summary>
    /// Settings of a calculated field: its formula, the number of decimal places and whether the
    /// result shows a currency symbol. Changes of the formula and of its parse parameters are
    /// raised again under their own property names.
    /// </summary>
    public class MIROLIX_Field_TP_CalcOptions : INotifyPropertyChanged
    {
        #region Constants
        private const string XML_ATTRIB_DECIMALPLACES = "decimalplaces";
        private const string XML_ATTRIB_CURRENCY = "currency";
        #endregion

        #region Member Variables
        private MIROLIX_Field_TP m_pParentField;
        private MIROLIX_CalcFormula m_pFormula;
        private int m_nDecimalPlaceCount;
        private bool m_bDisplayCurrencySymbol;
        #endregion

        public MIROLIX_Field_TP_CalcOptions()
        {
            m_pFormula = new MIROLIX_CalcFormula(this);
            m_pFormula.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
        }

        #region Events
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string sPropertyName)
        {
            var propHandler = PropertyChanged;
            if (propHandler != null)
                propHandler(this, new PropertyChangedEventArgs(sPropertyName));
        }

        /// <summary>
        /// Passes a change of the formula or of a parse parameter on under the same name.
        /// </summary>
        public void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            FirePropertyChanged(e.PropertyName);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Field these options belong to; must be set before fromXML, which resolves field
        /// indexes through its session.
        /// </summary>
        public MIROLIX_Field_TP ParentField
        {
            get { return m_pParentField; }
            set { m_pParentField = value; }
        }

        /// <summary>
        /// Never null.
        /// </summary>
        public MIROLIX_CalcFormula Formula
        {
            get { return m_pFormula; }
        }

        public int DecimalPlaceCount
        {
            get { return m_nDecimalPlaceCount; }
            set
            {
                if (value != m_nDecimalPlaceCount)
                {
                    m_nDecimalPlaceCount = value;
                    FirePropertyChanged("DecimalPlaceCount");
                }
            }
        }

        public bool DisplayCurrencySymbol
        {
            get { return m_bDisplayCurrencySymbol; }
            set
            {
                if (value != m_bDisplayCurrencySymbol)
                {
                    m_bDisplayCurrencySymbol = value;
                    FirePropertyChanged("DisplayCurrencySymbol");
                }
            }
        }
        #endregion

        #region XML
        /// <summary>
        /// Reads the "calculation" element: its attributes, then its "formula" child.
        /// </summary>
        public void fromXML(XmlNode calcNode)
        {
            if (calcNode == null)
                return;
            DecimalPlaceCount = MIROLIX_XmlHelper.AttributeAsInt(calcNode, XML_ATTRIB_DECIMALPLACES, 0);
            DisplayCurrencySymbol = MIROLIX_XmlHelper.AttributeAsBool(calcNode, XML_ATTRIB_CURRENCY, false);
            foreach (XmlNode node in calcNode.ChildNodes)
            {
                if (node.Name.Equals(MIROLIX_CalcFormula.XML_ELE_FORMULA))
                    Formula.fromXML(node);
            }
        }

        /// <summary>
        /// Writes into the open "calculation" element.
        /// </summary>
        public void toXML(XmlWriter xmlDest)
        {
            xmlDest.WriteAttributeString(XML_ATTRIB_DECIMALPLACES, DecimalPlaceCount.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_CURRENCY, DisplayCurrencySymbol.ToString());
            Formula.toXML(xmlDest);
        }
        #endregion
    }
}
