/*
 * Loads the six-field session in STR_SESSION_XML and checks that index references inside it become
 * object references. It also checks that each kind of field produces its HTML5 data attributes,
 * and that edits, a save and reload, and the grid layout all hold up. _load writes the XML to a
 * temp file, loads it into a TestSession under a project rooted at the temp folder, and deletes
 * the file. TestSession adds save, so a loaded session can be written out and loaded again. Each
 * test starts from its own fresh _load, so one test's edits never reach another.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using MIROLIX.Data;
using MIROLIX.TracerPlus.Controls;
using MIROLIX.TracerPlus.Session;
using Xunit;

namespace TPConnect.Tests
{
    public class SessionTests
    {
        // Field 0 validated, 1 drop-down (afterscan without gotofieldindex), 2 calculated (Add),
        // 3 lookup, 4 variable without input source, 5 calculated (LEFT of field 0).
        private const string STR_SESSION_XML =
@"<session index='1'>
  <general name='Stock' enabled='True' startonfield='0'/>
  <fields keyfield='0'>
    <field index='0' name='Item' fieldtype='Alpha'>
      <afterscan gotofieldindex='1' updatevalue='True'/>
      <validations>
        <validator type='MinLen' value='3'/>
        <validator type='MustMatchField' value='1' operator='NotEqual'/>
      </validations>
    </field>
    <field index='1' name='Kind' fieldtype='DropDownList'>
      <afterscan/>
      <typeoptions><dropdown restricttolistitems='True'><items><item displayvalue='A'/><item displayvalue='B'/></items></dropdown></typeoptions>
    </field>
    <field index='2' name='Total' fieldtype='Calculated'>
      <general datatype='Numeric'/>
      <typeoptions><calculation decimalplaces='2' currency='True'><formula operation='Add'><operands>
        <operand dbsourceindex='0' constant='False'/><operand dbsourceindex='-1' constant='True' constantvalue='5'/>
      </operands></formula></calculation></typeoptions>
    </field>
    <field index='3' name='Price'>
      <lookup><lookupoptions triggerfield='0' sourcesession='2' sourcefield='1'><relation localfield='0' remotefield='0'/></lookupoptions></lookup>
    </field>
    <field index='4' name='Count' fieldtype='Variable'><typeoptions><variable variabletype='Counter'/></typeoptions></field>
    <field index='5' name='Code' fieldtype='Calculated'>
      <typeoptions><calculation><formula operation='LEFT' source='0'><params><param delimitertype='CHAR' value='-'/></params></formula></calculation></typeoptions>
    </field>
  </fields>
  <updateoptions updateonpost='True'><updatefields><field index='2'/></updatefields></updateoptions>
</session>";

        /// <summary>
        /// Opens the protected writer, which nothing public calls.
        /// </summary>
        private class TestSession : MIROLIX_Session_TP
        {
            /// <summary>
            /// Writes the session through the protected _writeToXML without an XML declaration, so
            /// the returned string can go straight back into _load.
            /// </summary>
            public string save()
            {
                StringBuilder sb = new StringBuilder();
                using (XmlWriter xw = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
                    _writeToXML(xw, false);
                return sb.ToString();
            }
        }

        private static TestSession _load(string sXml)
        {
            // GetTempFileName creates an empty file. It is overwritten with the XML and deleted in
            // finally, even if loading throws.
            string sFile = Path.GetTempFileName();
            try
            {
                File.WriteAllText(sFile, sXml);
                TestSession pSession = new TestSession();
                pSession.Project = new MIROLIX_Project(Path.GetTempPath());
                pSession.loadSessionFromFile(sFile);
                return pSession;
            }
            finally
            {
                File.Delete(sFile);
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the field at that index is not a
        /// MIROLIX_Field_TP.
        /// </summary>
        private static MIROLIX_Field_TP _field(MIROLIX_Session_TP pSession, int nIndex)
        {
            return (MIROLIX_Field_TP)pSession.Fields[nIndex];
        }

        [Fact]
        public void sessionFileLoadsWithItsReferencesResolved()
        {
            TestSession s = _load(STR_SESSION_XML);
            MIROLIX_Field_TP f0 = _field(s, 0), f1 = _field(s, 1), f2 = _field(s, 2);
            MIROLIX_Field_TP f3 = _field(s, 3), f4 = _field(s, 4), f5 = _field(s, 5);

            // no spurious field for the afterscan without a goto index
            Assert.Equal(6, s.Fields.Count);
            Assert.Equal("Stock", s.Name);
            Assert.Same(f0, s.KeyField);
            // Field 0's afterscan has gotofieldindex='1', which resolves to the field object f1.
            Assert.Same(f1, f0.GotoField);
            // Field 1's afterscan has no gotofieldindex, and its GotoField is expected to be
            // itself.
            Assert.Same(f1, f1.GotoField);
            // The updatefields entry index='2' resolves to the field object f2.
            Assert.Same(f2, s.UpdateFields.Single());

            // The MinLen validator's value 3 lands in Validation_4x0_MinValueOrLen.
            Assert.Equal(3, f0.Validation_4x0_MinValueOrLen);
            // MustMatchField value='1' becomes a reference to field 1.
            Assert.Same(f1, f0.Validation_MustMatchField);
            Assert.Equal(new[] { "A", "B" }, f1.DropDownListItems.Select(i => i.DisplayValue));
            Assert.True(f1.RestrictListItems);

            Assert.Equal(eMIROLIX_DataType.Numeric, f2.DataType);
            // The operand with dbsourceindex='0' resolves to f0, while the constant operand keeps
            // its constantvalue 5 as text.
            Assert.Same(f0, f2.CalcFieldOptions.Formula.MathCalcsOperands[0].TPField);
            Assert.Equal("5", f2.CalcFieldOptions.Formula.MathCalcsOperands[1].ConstantValue);
            // The LEFT formula's source='0' becomes f0, and its CHAR parameter '-' becomes the
            // ParseStop value.
            Assert.Same(f0, f5.CalcFieldOptions.Formula.StringCalcSourceField);
            Assert.Equal("-", f5.CalcFieldOptions.Formula.ParseStop.ParamValue);

            // Only field 3 has a lookup element, so f2, for example, is not a lookup.
            Assert.True(f3.IsLookup);
            Assert.False(f2.IsLookup);
            Assert.Same(f0, f3.LookupOptions.TriggerField);
            // sourcesession='2' resolves to a session with index 2, and sourcefield='1' to that
            // session's field 1.
            Assert.Equal(2, f3.LookupOptions.SourceSession.SessionIndex);
            Assert.Same(f3.LookupOptions.SourceSession.Fields[1], f3.LookupOptions.SourceField);
            Assert.Same(f0, f3.LookupOptions.Relations[0].LocalField);

            Assert.Equal(eMIROLIX_VariableType.Counter, f4.VariableType);
            // The variable field has no input source in the XML, so its source stays null.
            Assert.Null(f4.VariableFieldSource);
        }

        [Fact]
        public void html5SettingsDescribeEachKindOfField()
        {
            TestSession s = _load(STR_SESSION_XML);
            string h0 = _field(s, 0).getHtml5FieldSettings("f0");
            Assert.Contains(" data-fieldindex=\"0\" data-fieldtype=\"Alpha\"", h0);
            // Splitting on the attribute name and skipping the first piece leaves one piece per
            // occurrence. Single therefore means data-updatevalue is written exactly once.
            Assert.Single(h0.Split(new[] { "data-updatevalue=" }, StringSplitOptions.None).Skip(1));
            Assert.Contains(" data-valid-minlength=\"3\"", h0);
            // MustMatchField is written as the target field's index, followed by its operator.
            Assert.Contains(" data-valid-mustmatch=\"1\" data-valid-mustmatchop=\"NotEqual\"", h0);

            string h1 = _field(s, 1).getHtml5FieldSettings("f1");
            // Field 1 is a drop-down restricted to its items, so it is written as read-only.
            Assert.Contains(" data-readonly=\"1\" readonly", h1);
            // No attribute may follow a closing quote without a space between them.
            Assert.DoesNotContain("\"data-readonly", h1);

            // The Add operation is written as ADD, a field operand as f(index), a constant as
            // c(value), and decimalplaces as data-deccount.
            Assert.Contains(" data-operation=\"ADD\" data-op1=\"f(0)\" data-op2=\"c(5)\" data-deccount=\"2\"",
                _field(s, 2).getHtml5FieldSettings("f2"));
            // The lookup attributes give the trigger field, source session and source field
            // indexes.
            Assert.Contains(" data-luenabled=\"1\" data-lutrigger=\"0\" data-lusessionindex=\"2\" data-lufieldindex=\"1\"",
                _field(s, 3).getHtml5FieldSettings("f3"));
            // Relation 0 is written as "local,remote" field indexes.
            Assert.Contains(" data-lurel-0=\"0,0\"", _field(s, 3).getHtml5FieldSettings("f3"));

            // an operand left from an earlier operation is not written as a second data-op1
            MIROLIX_CalcFormula pFormula = _field(s, 5).CalcFieldOptions.Formula;
            MIROLIX_CalcOperand pOp = new MIROLIX_CalcOperand(pFormula);
            pOp.ConstantValue = "7";
            // Adds a math operand to field 5, whose LEFT formula takes its input from a source
            // field instead.
            pFormula.addMathCalcOperand(pOp);
            string h5 = _field(s, 5).getHtml5FieldSettings("f5");
            Assert.Contains(" data-operation=\"LEFT\"", h5);
            Assert.Contains(" data-param_stop=\"-\"", h5);
            // Only one data-op1 may appear, the one for the source field f(0).
            Assert.Single(h5.Split(new[] { "data-op1=" }, StringSplitOptions.None).Skip(1));
            Assert.Contains(" data-op1=\"f(0)\"", h5);
        }

        [Fact]
        public void currencySymbolRendersUnderTheInvariantCulture()
        {
            TestSession s = _load(STR_SESSION_XML);
            CultureInfo pOld = Thread.CurrentThread.CurrentCulture;
            // Under the invariant culture the currency symbol is U+00A4, the generic currency
            // sign. Field 2 has currency='True', so it writes that symbol.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                Assert.Contains(" data-currency=\"\u00A4\"", _field(s, 2).getHtml5FieldSettings("f2"));
            }
            finally
            {
                // The thread's culture is restored even if the assertion fails, so later tests on
                // this thread are unaffected.
                Thread.CurrentThread.CurrentCulture = pOld;
            }
        }

        [Fact]
        public void removingAFieldTakesItOutOfTheFormulas()
        {
            TestSession s = _load(STR_SESSION_XML);
            MIROLIX_Field_TP f0 = _field(s, 0);
            MIROLIX_CalcFormula pFormula = _field(s, 2).CalcFieldOptions.Formula;

            // Removing f0 must also drop the operand that referred to it from field 2's formula,
            // leaving only the constant 5.
            s.removeField(f0);

            Assert.Single(pFormula.MathCalcsOperands);
            Assert.True(pFormula.MathCalcsOperands[0].IsConstant);
        }

        [Fact]
        public void operandFieldCanBeCleared()
        {
            TestSession s = _load(STR_SESSION_XML);
            MIROLIX_CalcOperand pOp = _field(s, 2).CalcFieldOptions.Formula.MathCalcsOperands[0];
            // Clearing the operand's field is expected to turn it into a constant operand.
            pOp.TPField = null;
            Assert.True(pOp.IsConstant);
        }

        [Fact]
        public void insertedFieldChangesReachTheSession()
        {
            TestSession s = _load(STR_SESSION_XML);
            List<string> aNames = new List<string>();
            s.PropertyChanged += (o, e) => aNames.Add(e.PropertyName);
            s.insertField(_field(s, 1));
            // A property change on the inserted field is expected to reach the session's
            // PropertyChanged under the same name.
            _field(s, 1).ShowInGrid = true;
            Assert.Contains("ShowInGrid", aNames);
        }

        [Fact]
        public void savedSessionReloadsWithItsUpdateOptions()
        {
            TestSession s = _load(STR_SESSION_XML);
            // Reloading the saved XML as a second session makes every reference resolve again from
            // indexes.
            TestSession r = _load(s.save());

            Assert.Equal(6, r.Fields.Count);
            // updateonpost='True' in the XML becomes UpdateRecordsOnSubmit.
            Assert.True(r.UpdateRecordsOnSubmit);
            Assert.Same(_field(r, 2), r.UpdateFields.Single());
            Assert.Null(_field(r, 4).VariableFieldSource);
            Assert.Same(_field(r, 0), _field(r, 3).LookupOptions.Relations[0].LocalField);
        }

        [Fact]
        public void validationSettersRaiseTheirOwnPropertyNames()
        {
            MIROLIX_Field_TP f = new MIROLIX_Field_TP();
            // This is set before subscribing, so its own change event is not recorded.
            f.Validation_UniqueInTable = true;
            List<string> aNames = new List<string>();
            f.PropertyChanged += (o, e) => aNames.Add(e.PropertyName);

            f.Validation_UseGotoFieldOnError = false;
            f.Validation_SilentError = true;
            f.Validation_SubmitOnError = true;

            Assert.Contains("Validation_UseGotoFieldOnError", aNames);
            // Across the three setters, Validation_DisplayError is expected to be raised exactly
            // twice.
            Assert.Equal(2, aNames.Count(n => n == "Validation_DisplayError"));
        }

        [Fact]
        public void gridRestoresColumnNamesAndWidths()
        {
            TestSession s = _load(STR_SESSION_XML);
            MIROLIX_Grid pGrid = s.GridControl;
            // Columns are added as Total then Item, and the restored grid must keep that order.
            pGrid.addField(_field(s, 2));
            pGrid.addField(_field(s, 0));
            // The width is set on the first column, Total, and must survive the round trip.
            pGrid.Columns_MIROLIX[0].Width = 80;
            StringBuilder sb = new StringBuilder();
            using (XmlWriter xw = XmlWriter.Create(sb))
                pGrid.toXML(xw);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(sb.ToString());

            // The XML is restored into a fresh grid built on the same session.
            MIROLIX_Grid pRestored = new MIROLIX_Grid(s);
            pRestored.fromXML(doc.DocumentElement);

            Assert.Equal(new[] { "Total", "Item" }, pRestored.Columns_MIROLIX.Cast<System.Windows.Forms.DataGridViewColumn>().Select(c => c.Name));
            Assert.Equal(80, pRestored.Columns_MIROLIX[0].Width);
        }
    }
}
