/*
 * Builds the web controls of the form used to add a scanning target, then assembles them into that
 * form. Each small builder creates one TextBox, CheckBox or HtmlInputText, stores it in the
 * matching page field, applies the page's stylesheet skin, sets its ID, CSS classes, default text
 * or checked state and raw HTML attributes, and returns it. The form builder calls these builders,
 * plus further builders it names, one at a time. It appends each result to the form's child
 * controls in a fixed order and finally hands rendering of the form's contents to a render method.
 * Page code reads user input through the stored fields, so each field and the form's matching
 * child are the same instance.
 */
namespace ASP {
    public partial class @scanning_scanningmethods_scanningserveractions_aspx : global::Scanning_ScanningMethods_ScanningServerActions, System.Web.IHttpHandler {
        /// <summary>
        /// Creates the required TextBox stored in SccmServer. Its 250px width matches the two IP
        /// range boxes.
        /// </summary>
        private global::System.Web.UI.WebControls.TextBox @__BuildControlSccmServer() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            // The field is assigned before the control is configured, so once the form is built,
            // page code using SccmServer reads the same control instance the form renders and
            // posts back.
            this.SccmServer = @__ctrl;
            // The skin is applied before any property is set, so every value set below overrides
            // what a stylesheet skin gives for the same property. Moving this call later would let
            // the skin win instead.
            @__ctrl.ApplyStyleSheetSkin(this);
            // CssClass is rendered into the class attribute. "required" only marks the element for
            // client-side script or CSS; nothing here checks the value on the server.
            @__ctrl.CssClass = "required";
            @__ctrl.ID = "SccmServer";
            // Going through IAttributeAccessor puts style into the control's Attributes
            // collection, which is rendered as written, rather than into the typed Style property.
            System.Web.UI.IAttributeAccessor @__tmp = (System.Web.UI.IAttributeAccessor)(@__ctrl);
            @__tmp.SetAttribute("style", "width: 250px;");
            return @__ctrl;
        }
        /// <summary>
        /// Builds the first box of the IP range. The data-cy attribute gives client-side tests a
        /// stable selector that does not depend on the control's generated client ID.
        /// </summary>
        private global::System.Web.UI.WebControls.TextBox @__BuildControltxtIpStart() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.txtIpStart = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "txtIpStart";
            System.Web.UI.IAttributeAccessor @__tmp = (System.Web.UI.IAttributeAccessor)(@__ctrl);
            @__tmp.SetAttribute("data-cy", "txt-ip-start");
            // The classes "ipv4" and "startip" pair this box with the "endip" box built next, so
            // client script can find both boxes of the range by class.
            @__ctrl.CssClass = "required ipv4 startip";
            System.Web.UI.IAttributeAccessor @__tmp1 = (System.Web.UI.IAttributeAccessor)(@__ctrl);
            @__tmp1.SetAttribute("style", "width: 250px;");
            return @__ctrl;
        }
        /// <summary>
        /// Mirrors the start box in every setting except its ID, field, data-cy value and the
        /// "endip" class.
        /// </summary>
        private global::System.Web.UI.WebControls.TextBox @__BuildControltxtIpend() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.txtIpend = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "txtIpend";
            System.Web.UI.IAttributeAccessor @__tmp = (System.Web.UI.IAttributeAccessor)(@__ctrl);
            @__tmp.SetAttribute("data-cy", "txt-ip-end");
            @__ctrl.CssClass = "required ipv4 endip";
            System.Web.UI.IAttributeAccessor @__tmp1 = (System.Web.UI.IAttributeAccessor)(@__ctrl);
            @__tmp1.SetAttribute("style", "width: 250px;");
            return @__ctrl;
        }
        /// <summary>
        /// Builds the ping timeout box, which is required, marked "digits" and prefilled with "2".
        /// </summary>
        private global::System.Web.UI.WebControls.TextBox @__BuildControltxtPingTimeout() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.txtPingTimeout = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "required digits";
            @__ctrl.ID = "txtPingTimeout";
            @__ctrl.Text = "2";
            System.Web.UI.IAttributeAccessor @__tmp = (System.Web.UI.IAttributeAccessor)(@__ctrl);
            @__tmp.SetAttribute("style", "width:36px;");
            // MaxLength renders a maxlength of 2, so the browser accepts at most two characters,
            // for example "15" but not "150". Together with the "digits" class this limits typed
            // values to 0 through 99, but the server still receives whatever is posted.
            @__ctrl.MaxLength = 2;
            return @__ctrl;
        }
        /// <summary>
        /// The "Don't ping" box starts unchecked because Checked is never set.
        /// </summary>
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlchPing() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.chPing = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chPing";
            @__ctrl.Text = "Don\'t ping";
            return @__ctrl;
        }
        /// <summary>
        /// Starts checked, so on a first request the save-pinged-IP option is on unless the user
        /// clears it.
        /// </summary>
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlsavePingedId() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.savePingedId = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "savePingedId";
            @__ctrl.Text = "Save pinged IP";
            // Checked set here is only the initial state. On a postback, the value sent by the
            // browser replaces it.
            @__ctrl.Checked = true;
            return @__ctrl;
        }
        /// <summary>
        /// Starts unchecked, like the other Windows and SSH option boxes.
        /// </summary>
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlchWindows() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.chWindows = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chWindows";
            @__ctrl.Text = "Ignore Windows";
            return @__ctrl;
        }
        /// <summary>
        /// Unchecked by default. Whether it depends on the Ignore Windows box is not decided here.
        /// </summary>
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlchNewWindowsOnly() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.chNewWindowsOnly = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chNewWindowsOnly";
            @__ctrl.Text = "Scan New Windows Only";
            return @__ctrl;
        }
        /// <summary>
        /// Starts unchecked. The SSH port box built next is configured independently of it.
        /// </summary>
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlchNoSSH() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.chNoSSH = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chNoSSH";
            @__ctrl.Text = "No SSH";
            return @__ctrl;
        }
        /// <summary>
        /// Builds the SSH port box, prefilled with 22, the standard SSH port. The "required digits"
        /// classes mark it for client-side use only.
        /// </summary>
        private global::System.Web.UI.WebControls.TextBox @__BuildControlSSHPort() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.SSHPort = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "required digits";
            @__ctrl.ID = "SSHPort";
            @__ctrl.Text = "22";
            System.Web.UI.IAttributeAccessor @__tmp = (System.Web.UI.IAttributeAccessor)(@__ctrl);
            @__tmp.SetAttribute("style", "width:30px;");
            return @__ctrl;
        }
        /// <summary>
        /// Prefilled with 5060, the standard SIP port, and given a 60px box, twice the width of the
        /// SSH port box.
        /// </summary>
        private global::System.Web.UI.WebControls.TextBox @__BuildControlSIPPort() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.SIPPort = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "required digits";
            @__ctrl.ID = "SIPPort";
            @__ctrl.Text = "5060";
            System.Web.UI.IAttributeAccessor @__tmp = (System.Web.UI.IAttributeAccessor)(@__ctrl);
            @__tmp.SetAttribute("style", "width:60px;");
            return @__ctrl;
        }
        /// <summary>
        /// The seven day boxes, Monday to Sunday, are built alike and all start checked, so a new
        /// target defaults to every day of the week.
        /// </summary>
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlchMon() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.chMon = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            // In the day boxes, Checked is set before ID and Text. The order makes no difference
            // because the skin is already applied and these properties are independent.
            @__ctrl.Checked = true;
            @__ctrl.ID = "chMon";
            @__ctrl.Text = "Monday";
            return @__ctrl;
        }
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlchTue() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.chTue = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Checked = true;
            @__ctrl.ID = "chTue";
            @__ctrl.Text = "Tuesday";
            return @__ctrl;
        }
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlchWed() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.chWed = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Checked = true;
            @__ctrl.ID = "chWed";
            @__ctrl.Text = "Wednesday";
            return @__ctrl;
        }
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlchThu() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.chThu = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Checked = true;
            @__ctrl.ID = "chThu";
            @__ctrl.Text = "Thursday";
            return @__ctrl;
        }
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlchFri() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.chFri = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Checked = true;
            @__ctrl.ID = "chFri";
            @__ctrl.Text = "Friday";
            return @__ctrl;
        }
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlchSat() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.chSat = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Checked = true;
            @__ctrl.ID = "chSat";
            @__ctrl.Text = "Saturday";
            return @__ctrl;
        }
        /// <summary>
        /// Last of the seven day boxes. The form appends them Monday first and Sunday last.
        /// </summary>
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlchSun() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.chSun = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Checked = true;
            @__ctrl.ID = "chSun";
            @__ctrl.Text = "Sunday";
            return @__ctrl;
        }
        /// <summary>
        /// Builds the recurrence input as a plain HtmlInputText rather than a TextBox. No
        /// stylesheet skin is applied to it, and its class, min, style and autocomplete all go in
        /// as raw attributes.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlInputText @__BuildControltxtRecurr() {
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputText();
            this.txtRecurr = @__ctrl;
            @__ctrl.ID = "txtRecurr";
            @__ctrl.Name = "txtRecurr";
            System.Web.UI.IAttributeAccessor @__tmp = (System.Web.UI.IAttributeAccessor)(@__ctrl);
            @__tmp.SetAttribute("class", "number");
            System.Web.UI.IAttributeAccessor @__tmp1 = (System.Web.UI.IAttributeAccessor)(@__ctrl);
            // min="1" together with the starting value of 1 makes the smallest accepted recurrence
            // also the default. This limit exists only as an HTML attribute; nothing here enforces
            // it on the server.
            @__tmp1.SetAttribute("min", "1");
            @__ctrl.Value = "1";
            System.Web.UI.IAttributeAccessor @__tmp2 = (System.Web.UI.IAttributeAccessor)(@__ctrl);
            @__tmp2.SetAttribute("style", "margin-left: 10px; width: 35px;");
            System.Web.UI.IAttributeAccessor @__tmp3 = (System.Web.UI.IAttributeAccessor)(@__ctrl);
            // autocomplete="off" keeps the browser from offering earlier entries for this box.
            @__tmp3.SetAttribute("autocomplete", "off");
            return @__ctrl;
        }
        /// <summary>
        /// Builds the "Use DNS name" box, explicitly unchecked.
        /// </summary>
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlDNSCheck() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.DNSCheck = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "DNSCheck";
            System.Web.UI.IAttributeAccessor @__tmp = (System.Web.UI.IAttributeAccessor)(@__ctrl);
            @__tmp.SetAttribute("name", "chDNSg");
            @__ctrl.Text = "Use DNS name";
            // Setting Checked to false matches the CheckBox default; it only makes the starting
            // state explicit.
            @__ctrl.Checked = false;
            return @__ctrl;
        }
        /// <summary>
        /// Builds the box that enables the new scanning target. It is checked by default, so a
        /// target added without touching it starts enabled.
        /// </summary>
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlenabledcheck() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            this.enabledcheck = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Checked = true;
            @__ctrl.ID = "enabledcheck";
            @__ctrl.Text = "Enable this scanning target";
            return @__ctrl;
        }
        /// <summary>
        /// Builds the form and fills it. Each child is created by its builder, which also sets the
        /// page field, and is then appended through IParserAccessor.AddParsedSubObject to the end
        /// of the form's Controls collection. The order of calls therefore fixes the child order.
        /// First come the builders named DomDNS, Adsi, DomNetbios and WorkgroupTxt, then the
        /// credential radio buttons with their text boxes, then the controls built in this
        /// document.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControladdscanningtargetfrm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.addscanningtargetfrm = @__ctrl;
            System.Web.UI.IAttributeAccessor @__tmp = (System.Web.UI.IAttributeAccessor)(@__ctrl);
            // The frmConfigPopup class and the max-height and min-width style are rendered as raw
            // attributes on the form element.
            @__tmp.SetAttribute("class", "frmConfigPopup");
            @__ctrl.ID = "addscanningtargetfrm";
            System.Web.UI.IAttributeAccessor @__tmp1 = (System.Web.UI.IAttributeAccessor)(@__ctrl);
            @__tmp1.SetAttribute("style", "max-height: 550px; min-width: 500px;");
            global::System.Web.UI.WebControls.TextBox @__ctrl1;
            @__ctrl1 = this.@__BuildControlDomDNS();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // AddParsedSubObject appends. Moving one of these build-and-add pairs changes that
            // child's position in Controls, and the render method set at the end receives the
            // children in that new order.
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.WebControls.TextBox @__ctrl2;
            @__ctrl2 = this.@__BuildControlAdsi();
            System.Web.UI.IParserAccessor @__parser1 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser1.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.WebControls.TextBox @__ctrl3;
            @__ctrl3 = this.@__BuildControlDomNetbios();
            System.Web.UI.IParserAccessor @__parser2 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser2.AddParsedSubObject(@__ctrl3);
            global::System.Web.UI.WebControls.TextBox @__ctrl4;
            @__ctrl4 = this.@__BuildControlWorkgroupTxt();
            System.Web.UI.IParserAccessor @__parser3 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser3.AddParsedSubObject(@__ctrl4);
            global::System.Web.UI.WebControls.RadioButton @__ctrl5;
            // The children alternate between radio buttons and text boxes. Each pair of radio
            // buttons, AWS and Microsoft cloud service, is followed by the text boxes that its
            // builders list.
            @__ctrl5 = this.@__BuildControlexistingAwsCredential();
            System.Web.UI.IParserAccessor @__parser4 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser4.AddParsedSubObject(@__ctrl5);
            global::System.Web.UI.WebControls.RadioButton @__ctrl6;
            @__ctrl6 = this.@__BuildControlnewAwsCredential();
            System.Web.UI.IParserAccessor @__parser5 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser5.AddParsedSubObject(@__ctrl6);
            global::System.Web.UI.WebControls.TextBox @__ctrl7;
            @__ctrl7 = this.@__BuildControlTarget();
            System.Web.UI.IParserAccessor @__parser6 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser6.AddParsedSubObject(@__ctrl7);
            global::System.Web.UI.WebControls.RadioButton @__ctrl8;
            @__ctrl8 = this.@__BuildControlexistingMicrosoftCloudServiceCredential();
            System.Web.UI.IParserAccessor @__parser7 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser7.AddParsedSubObject(@__ctrl8);
            global::System.Web.UI.WebControls.RadioButton @__ctrl9;
            @__ctrl9 = this.@__BuildControlnewMicrosoftCloudServiceCredential();
            System.Web.UI.IParserAccessor @__parser8 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser8.AddParsedSubObject(@__ctrl9);
            global::System.Web.UI.WebControls.TextBox @__ctrl10;
            @__ctrl10 = this.@__BuildControlmicrosoftcloudservicecredentialname();
            System.Web.UI.IParserAccessor @__parser9 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser9.AddParsedSubObject(@__ctrl10);
            global::System.Web.UI.WebControls.TextBox @__ctrl11;
            @__ctrl11 = this.@__BuildControlmicrosoftcloudserviceapplicationid();
            System.Web.UI.IParserAccessor @__parser10 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser10.AddParsedSubObject(@__ctrl11);
            global::System.Web.UI.WebControls.TextBox @__ctrl12;
            @__ctrl12 = this.@__BuildControlmicrosoftcloudservicedirectoryid();
            System.Web.UI.IParserAccessor @__parser11 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser11.AddParsedSubObject(@__ctrl12);
            global::System.Web.UI.WebControls.TextBox @__ctrl13;
            // From here on, children come from the builders in this document, in the same order
            // they appear above, starting with SccmServer.
            @__ctrl13 = this.@__BuildControlSccmServer();
            System.Web.UI.IParserAccessor @__parser12 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser12.AddParsedSubObject(@__ctrl13);
            global::System.Web.UI.WebControls.TextBox @__ctrl14;
            @__ctrl14 = this.@__BuildControltxtIpStart();
            System.Web.UI.IParserAccessor @__parser13 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser13.AddParsedSubObject(@__ctrl14);
            global::System.Web.UI.WebControls.TextBox @__ctrl15;
            @__ctrl15 = this.@__BuildControltxtIpend();
            System.Web.UI.IParserAccessor @__parser14 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser14.AddParsedSubObject(@__ctrl15);
            global::System.Web.UI.WebControls.TextBox @__ctrl16;
            @__ctrl16 = this.@__BuildControltxtPingTimeout();
            System.Web.UI.IParserAccessor @__parser15 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser15.AddParsedSubObject(@__ctrl16);
            global::System.Web.UI.WebControls.CheckBox @__ctrl17;
            @__ctrl17 = this.@__BuildControlchPing();
            System.Web.UI.IParserAccessor @__parser16 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser16.AddParsedSubObject(@__ctrl17);
            global::System.Web.UI.WebControls.CheckBox @__ctrl18;
            @__ctrl18 = this.@__BuildControlsavePingedId();
            System.Web.UI.IParserAccessor @__parser17 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser17.AddParsedSubObject(@__ctrl18);
            global::System.Web.UI.WebControls.CheckBox @__ctrl19;
            @__ctrl19 = this.@__BuildControlchWindows();
            System.Web.UI.IParserAccessor @__parser18 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser18.AddParsedSubObject(@__ctrl19);
            global::System.Web.UI.WebControls.CheckBox @__ctrl20;
            @__ctrl20 = this.@__BuildControlchNewWindowsOnly();
            System.Web.UI.IParserAccessor @__parser19 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser19.AddParsedSubObject(@__ctrl20);
            global::System.Web.UI.WebControls.CheckBox @__ctrl21;
            @__ctrl21 = this.@__BuildControlchNoSSH();
            System.Web.UI.IParserAccessor @__parser20 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser20.AddParsedSubObject(@__ctrl21);
            global::System.Web.UI.WebControls.TextBox @__ctrl22;
            @__ctrl22 = this.@__BuildControlSSHPort();
            System.Web.UI.IParserAccessor @__parser21 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser21.AddParsedSubObject(@__ctrl22);
            global::System.Web.UI.WebControls.TextBox @__ctrl23;
            @__ctrl23 = this.@__BuildControlSIPPort();
            System.Web.UI.IParserAccessor @__parser22 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser22.AddParsedSubObject(@__ctrl23);
            global::System.Web.UI.WebControls.CheckBox @__ctrl24;
            // The day boxes are appended in weekday order, with Monday at the lowest index of the
            // seven and Sunday at the highest.
            @__ctrl24 = this.@__BuildControlchMon();
            System.Web.UI.IParserAccessor @__parser23 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser23.AddParsedSubObject(@__ctrl24);
            global::System.Web.UI.WebControls.CheckBox @__ctrl25;
            @__ctrl25 = this.@__BuildControlchTue();
            System.Web.UI.IParserAccessor @__parser24 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser24.AddParsedSubObject(@__ctrl25);
            global::System.Web.UI.WebControls.CheckBox @__ctrl26;
            @__ctrl26 = this.@__BuildControlchWed();
            System.Web.UI.IParserAccessor @__parser25 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser25.AddParsedSubObject(@__ctrl26);
            global::System.Web.UI.WebControls.CheckBox @__ctrl27;
            @__ctrl27 = this.@__BuildControlchThu();
            System.Web.UI.IParserAccessor @__parser26 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser26.AddParsedSubObject(@__ctrl27);
            global::System.Web.UI.WebControls.CheckBox @__ctrl28;
            @__ctrl28 = this.@__BuildControlchFri();
            System.Web.UI.IParserAccessor @__parser27 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser27.AddParsedSubObject(@__ctrl28);
            global::System.Web.UI.WebControls.CheckBox @__ctrl29;
            @__ctrl29 = this.@__BuildControlchSat();
            System.Web.UI.IParserAccessor @__parser28 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser28.AddParsedSubObject(@__ctrl29);
            global::System.Web.UI.WebControls.CheckBox @__ctrl30;
            @__ctrl30 = this.@__BuildControlchSun();
            System.Web.UI.IParserAccessor @__parser29 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser29.AddParsedSubObject(@__ctrl30);
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl31;
            // The recurrence input is an HtmlInputText, so this child has a different type from
            // the TextBox and CheckBox children around it.
            @__ctrl31 = this.@__BuildControltxtRecurr();
            System.Web.UI.IParserAccessor @__parser30 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser30.AddParsedSubObject(@__ctrl31);
            global::System.Web.UI.WebControls.CheckBox @__ctrl32;
            @__ctrl32 = this.@__BuildControlDNSCheck();
            System.Web.UI.IParserAccessor @__parser31 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser31.AddParsedSubObject(@__ctrl32);
            global::System.Web.UI.WebControls.CheckBox @__ctrl33;
            // The enabled box is the last child appended, so it sits at the end of the form's
            // Controls collection.
            @__ctrl33 = this.@__BuildControlenabledcheck();
            System.Web.UI.IParserAccessor @__parser32 = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser32.AddParsedSubObject(@__ctrl33);
            // SetRenderMethodDelegate makes the form call @__Renderaddscanningtargetfrm to render
            // its contents, instead of rendering each child in turn. That method receives the
            // writer and the form, so the markup between and around the children comes from it.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderaddscanningtargetfrm));
            // The returned form already holds every child and the render delegate. The page field
            // addscanningtargetfrm was set at the start, so it refers to this same instance.
            return @__ctrl;
        }
    }
}
