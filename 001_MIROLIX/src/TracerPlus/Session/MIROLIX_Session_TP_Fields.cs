/*
 * Defines a calculation formula for a field and reads it from and writes it to XML. A formula
 * either combines up to ten operands, each a session field or a constant string, or, for LEFT, MID
 * and RIGHT, names a source field plus parse start and stop parameters. Each operand listens to
 * its field's session and removes itself from its parent formula when that field leaves the
 * session. The formula raises PropertyChanged for its own settings and forwards "Formula" to its
 * owning calc options, and it raises CollectionChanged when operands are added or removed. Loading
 * needs CalcDefOwner and its ParentField set, and it creates any missing fields in the session by
 * index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using MIROLIX.Data;
using MIROLIX.Helpers;

namespace MIROLIX.TracerPlus.Session
{
	/// <summary>
	/// MIROLIX_CalcOperand
	/// </summary>
	public class MIROLIX_CalcOperand
	{
		#region Members ----	
		// Data
		private string m_sConstantValue = "";
		private MIROLIX_CalcFormula m_pParentFormula;
		private MIROLIX_Field_TP m_pTPField;
		#endregion

		#region Properties ----
		/// <summary>
		/// An operand counts as constant exactly when it has no field; ConstantValue plays no part
		/// in this test.
		/// </summary>
		public bool IsConstant
		{
			get 
			{
				return (m_pTPField == null);
			}
		}
		public MIROLIX_Field_TP TPField
		{
			get 
			{
				return m_pTPField;
			}
			// Moves the removal subscription from the old field's session to the new one, so only
			// the current field's session is watched. Assigning the same field again does nothing,
			// which keeps the handler from being attached twice; assigning null unsubscribes.
			set 
			{
				if (value != m_pTPField)
				{
					if (m_pTPField != null)
						m_pTPField.Session.CollectionChanged -= new CollectionChangeEventHandler(Session_CollectionChanged);
					m_pTPField = value;
					if (m_pTPField != null)
						m_pTPField.Session.CollectionChanged += new CollectionChangeEventHandler(Session_CollectionChanged);
				}
			}
		}

		public string ConstantValue
		{
			get 
			{
				return m_sConstantValue;
			}
			set 
			{
				if (value != m_sConstantValue)
				{
					m_sConstantValue= value;
				}
			}
		}

		/// <summary>
		/// Write-only; Session_CollectionChanged uses it to ask the parent formula to drop this
		/// operand.
		/// </summary>
		public MIROLIX_CalcFormula ParentFormula
		{
			set 
			{
				m_pParentFormula = value;
			}
		}
		#endregion

		#region Constructor & Such ----	
		public MIROLIX_CalcOperand(MIROLIX_CalcFormula pParent)
		{
			ParentFormula  = pParent;
		}
		#endregion

        #region Event Handlers ---------
        /// <summary>
        /// Compares the removed element to this operand's field by reference. On a match the
        /// parent's removeMathCalcOperand also sets TPField to null, which detaches this handler
        /// from the session.
        /// </summary>
        void Session_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            if (e.Action == CollectionChangeAction.Remove)
            {
                MIROLIX_Field_TP fld = e.Element as MIROLIX_Field_TP;
                if (fld == this.TPField)
                {
                    m_pParentFormula.removeMathCalcOperand(this);
                }
            }
        }
        #endregion
    }

	public class MIROLIX_CalcFormula
	{
		#region Members ----	
		/// <summary>
		/// Enforced by addMathCalcOperand; an eleventh operand is dropped without notice.
		/// </summary>
		public const int INT_MAX_CALC_OPERANDS  = 10;
		public const string XML_ELE_FORMULA		= "formula";
		public const string XML_ELE_OPERANDS	= "operands";
		public const string XML_ELE_PARAMS		= "params";
		public const string XML_ELE_OPERAND		= "operand";
		public const string XML_ATTRIB_OPERATION = "operation";
		public const string XML_ATTRIB_CONSTANT	= "constant";
		public const string XML_ATTRIB_CONSTANTVALUE = "constantvalue";
		/// <summary>
		/// Holds the operand's field index, or -1 for a constant operand.
		/// </summary>
		public const string XML_ATTRIB_OPFIELDINDEX = "dbsourceindex";
		public const string XML_ATTRIB_SOURCE	= "source";

        // Events
        public event CollectionChangeEventHandler CollectionChanged;
        /// <summary>
        /// Builds new event args from the incoming action and element, so subscribers see this
        /// formula as the sender.
        /// </summary>
        protected void FireCollectionChanged(CollectionChangeEventArgs ccevent)
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, new CollectionChangeEventArgs(ccevent.Action, ccevent.Element));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The owner's "Formula" notification is raised only when this formula itself has
        /// PropertyChanged subscribers.
        /// </summary>
        protected void FirePropertyChanged(String sPropertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(sPropertyName));
                if (this.CalcDefOwner != null)
                {
                    this.CalcDefOwner.FirePropertyChanged("Formula");
                }
            }
        }

		// Data
		private MIROLIX_Field_TP_CalcOptions m_pCalcDefOwner;
		private eMIROLIX_CalcOperation m_eCalcOperation;
		private BindingList<MIROLIX_CalcOperand> m_aMathCalcOperands;
		private MIROLIX_Field_TP m_pStringCalcSourceField;
		private MIROLIX_ParseParam m_pParseStart;
		private MIROLIX_ParseParam m_pParseStop;
		#endregion

		#region Constructor ----	
		public MIROLIX_Field_TP_CalcOptions CalcDefOwner
		{
			get
			{
				return m_pCalcDefOwner;
			}
			set
			{
				m_pCalcDefOwner = value;
			}
		}
		public eMIROLIX_CalcOperation Operation
		{
			get
			{
				return m_eCalcOperation;
			}
			set
			{
				if (value != m_eCalcOperation)
				{
					m_eCalcOperation = value;
					FirePropertyChanged("Operation");
				}
			}
		}
		/// <summary>
		/// Created on first access, so callers never receive null.
		/// </summary>
		public BindingList<MIROLIX_CalcOperand> MathCalcsOperands
		{
			get 
			{
				if (m_aMathCalcOperands == null)
				{
					m_aMathCalcOperands = new BindingList<MIROLIX_CalcOperand>();
				}
				return m_aMathCalcOperands;
			}
		}
		/// <summary>
		/// When no source is set, the getter takes the owner's parent field and caches it without
		/// raising PropertyChanged.
		/// </summary>
		public MIROLIX_Field_TP StringCalcSourceField
		{
			get 
			{
				if (m_pStringCalcSourceField == null)
				{
					if ((this.CalcDefOwner != null)&&(this.CalcDefOwner.ParentField != null))
					{
						m_pStringCalcSourceField = this.CalcDefOwner.ParentField;
					}
				}
				return m_pStringCalcSourceField;
			}
			set 
			{
				if (value != m_pStringCalcSourceField)
				{
					m_pStringCalcSourceField = value;
					FirePropertyChanged("StringCalcSourceField");
				}
			}
		}
		public MIROLIX_ParseParam ParseStart
		{
			get 
			{
				if (m_pParseStart == null)
				{
					if ((this.CalcDefOwner != null)&&(this.CalcDefOwner.ParentField != null))
					{
						this.StringCalcSourceField = this.CalcDefOwner.ParentField;
					}
				}
				return m_pParseStart;
			}
			set 
			{
				if (value != m_pParseStart)
				{
					m_pParseStart  = value;
					FirePropertyChanged("ParseStart");
				}
			}
		}
		public MIROLIX_ParseParam ParseStop
		{
			get 
			{
				return m_pParseStop;
			}
			set 
			{
				if (value != m_pParseStop)
				{
					m_pParseStop  = value;
					FirePropertyChanged("ParseStop");
				}
			}
		}
		/// <summary>
		/// The owner must be non-null because its OnPropertyChanged is attached to both parse
		/// params. Their changes therefore go straight to the owner and do not pass through this
		/// formula's PropertyChanged.
		/// </summary>
		public MIROLIX_CalcFormula(MIROLIX_Field_TP_CalcOptions owner)
		{
			m_pCalcDefOwner = owner;

			// Initialize ParseParams
			m_pParseStart  = new MIROLIX_ParseParam();
			m_pParseStart.PropertyChanged +=new PropertyChangedEventHandler(m_pCalcDefOwner.OnPropertyChanged);
			m_pParseStop  = new MIROLIX_ParseParam();
			m_pParseStop.PropertyChanged +=new PropertyChangedEventHandler(m_pCalcDefOwner.OnPropertyChanged);
		}
		#endregion

		#region Settings ----	
		public void removeAllMathCalcOperands()
		{
			// Cleared operands let go of their fields' sessions.
			foreach (MIROLIX_CalcOperand pCalcOp in this.MathCalcsOperands)
				pCalcOp.TPField = null;
			this.MathCalcsOperands.Clear();
            // The event's element is the operand list itself, not the removed operands.
            FireCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Remove, this.MathCalcsOperands));
		}
		public void removeMathCalcOperand(MIROLIX_CalcOperand pNewCalcOp)
		{
            // If the operand is not in the list, its field is still cleared and the Remove event
            // is still raised.
            this.MathCalcsOperands.Remove(pNewCalcOp);
			pNewCalcOp.TPField = null;
			FireCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Remove, this.MathCalcsOperands));
		}
		/// <summary>
		/// Rejects null, a list that already holds ten operands, and an operand whose field Equals
		/// an existing operand's field. Existing constant operands are skipped in the duplicate
		/// check. Every rejection is silent, so callers check Contains afterwards, as
		/// _operandsFromXML does.
		/// </summary>
		public void addMathCalcOperand(MIROLIX_CalcOperand pNewCalcOp)
		{
			if (pNewCalcOp == null)
				return;

			// Max 10
			if (this.MathCalcsOperands.Count >= INT_MAX_CALC_OPERANDS)
				return;

			// Check for duplicates
			foreach (MIROLIX_CalcOperand pCalcOpDesc in this.MathCalcsOperands)
			{
				if (pCalcOpDesc != null)
				{
					if ((pCalcOpDesc.TPField != null)&&
						(pCalcOpDesc.TPField.Equals(pNewCalcOp.TPField)))
						return;				
				}
			}
			this.MathCalcsOperands.Add(pNewCalcOp);
			FireCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, this.MathCalcsOperands));
		}
		#endregion

		#region Family ----
		public void fromXML(XmlNode formulaNode)
		{
			if (formulaNode == null)
				return;

			// Get the Operation
			m_eCalcOperation = (eMIROLIX_CalcOperation)MIROLIX_XmlHelper.AttributeAsEnum(formulaNode,XML_ATTRIB_OPERATION,typeof(eMIROLIX_CalcOperation),eMIROLIX_CalcOperation.Add);

			// Get the first operand node
			XmlNode operandsNode = formulaNode.FirstChild;
			if (operandsNode == null)
				return;

			// Get the Members
			if ((m_eCalcOperation == eMIROLIX_CalcOperation.LEFT)||
				(m_eCalcOperation == eMIROLIX_CalcOperation.MID)||
				(m_eCalcOperation == eMIROLIX_CalcOperation.RIGHT))
			{
				// Loading needs CalcDefOwner and its ParentField set before this runs; the cast
				// also requires the session to be an MIROLIX_Session_TP.
				MIROLIX_Session_TP mirolixSession = (MIROLIX_Session_TP)this.CalcDefOwner.ParentField.Session;
				if (mirolixSession == null)
					return;

				// Read the source field
				int indexField = MIROLIX_XmlHelper.AttributeAsInt(formulaNode,XML_ATTRIB_SOURCE,0);
                // A missing source attribute gives index 0. An index not yet in the session is
                // added to it, so loading a formula can grow the session's field list.
                MIROLIX_Field_TP pTPField = mirolixSession.getFieldByFieldIndex(indexField);
                if (pTPField == null)
                {
                    pTPField = (MIROLIX_Field_TP)((MIROLIX_Session)mirolixSession).addField(indexField);
                }
				this.StringCalcSourceField = pTPField;

				// Now grab the Parameters
				if (m_eCalcOperation == eMIROLIX_CalcOperation.MID)
				{
					// MID reads its start from the first param child and its stop from the last;
					// LEFT and RIGHT read only the stop from the last child. This matches
					// _parseParamsToXML, which writes start before stop only for MID.
					m_pParseStart.fromXML(operandsNode.FirstChild);
				}
				m_pParseStop.fromXML(operandsNode.LastChild);
			}
			else
			{
				this._operandsFromXML(operandsNode);
			}		
		}
		public void toXML(XmlWriter xmlDest)
		{
			if (xmlDest == null)
				return;

			// Produces the formula element with an operation attribute, then either a params or an
			// operands child.
			xmlDest.WriteStartElement(XML_ELE_FORMULA);

			xmlDest.WriteAttributeString(XML_ATTRIB_OPERATION,m_eCalcOperation.ToString());

			if ((m_eCalcOperation == eMIROLIX_CalcOperation.LEFT)||
				(m_eCalcOperation == eMIROLIX_CalcOperation.MID)||
				(m_eCalcOperation == eMIROLIX_CalcOperation.RIGHT))
			{
				// Must run before any child element is written, because it adds the source
				// attribute to the formula element.
				this._parseParamsToXML(xmlDest);
			}
			else
			{
				this._operandsToXML(xmlDest);
			}
			xmlDest.WriteRaw("\r\n");
			xmlDest.WriteEndElement();
		}
		#endregion

		#region Implementation
		private void _operandsToXML(XmlWriter xmlDest)
		{
			// Add the Operands root
			xmlDest.WriteStartElement(XML_ELE_OPERANDS);
			// Add Each Operand*
			foreach (MIROLIX_CalcOperand pCalcOp in this.MathCalcsOperands)
			{
				if (pCalcOp != null)
				{
					this._operandToXML(xmlDest, pCalcOp);
				}
			}
			// Finish off the run
			xmlDest.WriteRaw("\r\n");
			xmlDest.WriteEndElement(); 
		}
		private void _operandsFromXML(XmlNode nodeOperands)
		{
			if (nodeOperands == null)
				return;

			// Get the Session
			MIROLIX_Session_TP mirolixSession = (MIROLIX_Session_TP)this.CalcDefOwner.ParentField.Session;
			if (mirolixSession == null)
				return;

			// Move Through each operand setting member values
			MIROLIX_CalcOperand pCalcOp = null;
			foreach (XmlNode node in nodeOperands.ChildNodes)
			{
				if (node != null)
				{
					// Create it
					pCalcOp = new MIROLIX_CalcOperand(this);

					// Get the Field
					MIROLIX_Field_TP pTPField = null;
					// A missing constant attribute means a field operand. A missing index gives 0,
					// and a negative index leaves the field null, which turns the operand into a
					// constant.
					bool bIsConstant	  = MIROLIX_XmlHelper.AttributeAsBool(node,XML_ATTRIB_CONSTANT,false);
					if (bIsConstant == false)
					{
						// Fields are Not Constants
						int indexField = MIROLIX_XmlHelper.AttributeAsInt(node,XML_ATTRIB_OPFIELDINDEX,0);
						if (indexField >= 0)
						{
                            pTPField = mirolixSession.getFieldByFieldIndex(indexField);
                            if (pTPField == null)
                            {
                                pTPField = (MIROLIX_Field_TP)((MIROLIX_Session)mirolixSession).addField(indexField);
                            }
						}				
					}
					pCalcOp.TPField = pTPField;
					pCalcOp.ConstantValue = MIROLIX_XmlHelper.AttributeAsString(node,XML_ATTRIB_CONSTANTVALUE,"");
					// A constant with an empty value ends the loop, so every operand after it in
					// the XML is also ignored.
					if ((bIsConstant)&&(pCalcOp.ConstantValue == ""))
						break;

					// Reloading goes through addMathCalcOperand, so more than ten operands or a
					// repeat of the same field are dropped without notice, and let go of their field.
					this.addMathCalcOperand(pCalcOp);
					if (!this.MathCalcsOperands.Contains(pCalcOp))
						pCalcOp.TPField = null;
				}
			}
		}

		private void _operandToXML(XmlWriter xmlDest,MIROLIX_CalcOperand pCalcOp)
		{
			if (pCalcOp == null)
				return;

			// Find the info
			string sFieldIndex	= "-1";
			string sConstantVal = "";
			if (pCalcOp.IsConstant)
			{
				sFieldIndex		= "-1";
				sConstantVal	= pCalcOp.ConstantValue;
			}
			else
			{
				// A non-constant operand always has a field, so FieldIndex is available here.
				sFieldIndex		= pCalcOp.TPField.FieldIndex.ToString();
				sConstantVal	= "";
			}

			// Write It
			xmlDest.WriteStartElement(XML_ELE_OPERAND); // Operand Start
			xmlDest.WriteAttributeString(XML_ATTRIB_OPFIELDINDEX,sFieldIndex);
			// The constant flag is written from the bool itself, so it stays consistent with the
			// -1 index written for constants.
			xmlDest.WriteAttributeString(XML_ATTRIB_CONSTANT,pCalcOp.IsConstant.ToString());
			xmlDest.WriteAttributeString(XML_ATTRIB_CONSTANTVALUE,sConstantVal);
			xmlDest.WriteRaw("\r\n");
			xmlDest.WriteEndElement(); // Operand End
		}
		private void _parseParamsToXML(XmlWriter xmlDest)
		{
			// Source
			xmlDest.WriteAttributeString(XML_ATTRIB_SOURCE,this.StringCalcSourceField.FieldIndex.ToString());

			// Add Params root and stuff
			xmlDest.WriteStartElement(XML_ELE_PARAMS);
			
			// Mid Start
			if (this.Operation == eMIROLIX_CalcOperation.MID)
			{
				this.ParseStart.toXML(xmlDest);
			}

			// Either Stop
			this.ParseStop.toXML(xmlDest);

			// End Root
			xmlDest.WriteEndElement();
		}
		#endregion
	}
}
