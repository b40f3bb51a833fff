/*
 * Collects registration details and a product key in a modal dialog, checks them locally, posts
 * them with the machine's identifier to a remote activation endpoint, and stores the returned
 * license data in the registry. The constructor fills the country list before the dialog is shown.
 * buttonActivate_Click runs the main sequence in a fixed order: read and trim, validate, build the
 * form body, lock the inputs during the blocking upload, parse the reply, stop on a server error,
 * then write the License and Edition values and close with DialogResult.OK. buttonPurchase_Click
 * opens the purchase page in the browser, and formActivation_Paint draws the separator above the
 * bottom buttons.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace GarneLix.ThinkDKIM.Manager {
	public partial class formActivation : Form {
		/// <summary>
		/// Builds the designer controls first so that comboBoxCountry exists before it is bound;
		/// the designer has already set DisplayMember to "Value" and ValueMember to "Key", so the
		/// list shows country names while SelectedValue yields the short code.
		/// </summary>
		public formActivation() {
			InitializeComponent();

			// Binding a data source makes the combo box select its first entry, which would
			// silently preselect the first country in the list.
			this.comboBoxCountry.DataSource = GetCountries();
			// Clearing the selection leaves SelectedValue null until the user picks a country,
			// which buttonActivate_Click turns into an empty "country" field.
			this.comboBoxCountry.SelectedIndex = -1;
		}

		/// <summary>
		/// Returns a new list on each call, ordered by display name rather than by code; each pair
		/// holds a numeric country code as the key and the name shown to the user as the value. The
		/// codes are what the activation request sends, so editing a name changes only the display,
		/// while editing a key changes what the server receives.
		/// </summary>
		private List<KeyValuePair<short, string>> GetCountries() {
			return new List<KeyValuePair<short, string>>() {
				new KeyValuePair<short, string>(4, "Afghanistan"),
				new KeyValuePair<short, string>(248, "Aland Islands"),
				new KeyValuePair<short, string>(8, "Albania"),
				new KeyValuePair<short, string>(12, "Algeria"),
				new KeyValuePair<short, string>(16, "American Samoa"),
				new KeyValuePair<short, string>(20, "Andorra"),
				new KeyValuePair<short, string>(24, "Angola"),
				new KeyValuePair<short, string>(660, "Anguilla"),
				new KeyValuePair<short, string>(10, "Antarctica"),
				new KeyValuePair<short, string>(28, "Antigua and Barbuda"),
				new KeyValuePair<short, string>(32, "Argentina"),
				new KeyValuePair<short, string>(51, "Armenia"),
				new KeyValuePair<short, string>(533, "Aruba"),
				new KeyValuePair<short, string>(36, "Australia"),
				new KeyValuePair<short, string>(40, "Austria"),
				new KeyValuePair<short, string>(31, "Azerbaijan"),
				new KeyValuePair<short, string>(44, "Bahamas"),
				new KeyValuePair<short, string>(48, "Bahrain"),
				new KeyValuePair<short, string>(50, "Bangladesh"),
				new KeyValuePair<short, string>(52, "Barbados"),
				new KeyValuePair<short, string>(112, "Belarus"),
				new KeyValuePair<short, string>(56, "Belgium"),
				new KeyValuePair<short, string>(84, "Belize"),
				new KeyValuePair<short, string>(204, "Benin"),
				new KeyValuePair<short, string>(60, "Bermuda"),
				new KeyValuePair<short, string>(64, "Bhutan"),
				new KeyValuePair<short, string>(68, "Bolivia, Plurinational State of"),
				new KeyValuePair<short, string>(535, "Bonaire, Sint Eustatius and Saba"),
				new KeyValuePair<short, string>(70, "Bosnia and Herzegovina"),
				new KeyValuePair<short, string>(72, "Botswana"),
				new KeyValuePair<short, string>(74, "Bouvet Island"),
				new KeyValuePair<short, string>(76, "Brazil"),
				new KeyValuePair<short, string>(86, "British Indian Ocean Territory"),
				new KeyValuePair<short, string>(96, "Brunei Darussalam"),
				new KeyValuePair<short, string>(100, "Bulgaria"),
				new KeyValuePair<short, string>(854, "Burkina Faso"),
				new KeyValuePair<short, string>(108, "Burundi"),
				new KeyValuePair<short, string>(116, "Cambodia"),
				new KeyValuePair<short, string>(120, "Cameroon"),
				new KeyValuePair<short, string>(124, "Canada"),
				new KeyValuePair<short, string>(132, "Cape Verde"),
				new KeyValuePair<short, string>(136, "Cayman Islands"),
				new KeyValuePair<short, string>(140, "Central African Republic"),
				new KeyValuePair<short, string>(148, "Chad"),
				new KeyValuePair<short, string>(830, "Channel Islands"),
				new KeyValuePair<short, string>(152, "Chile"),
				new KeyValuePair<short, string>(156, "China"),
				new KeyValuePair<short, string>(162, "Christmas Island"),
				new KeyValuePair<short, string>(166, "Cocos (Keeling) Islands"),
				new KeyValuePair<short, string>(170, "Colombia"),
				new KeyValuePair<short, string>(174, "Comoros"),
				new KeyValuePair<short, string>(178, "Congo"),
				new KeyValuePair<short, string>(180, "Congo, the Democratic Republic of the"),
				new KeyValuePair<short, string>(184, "Cook Islands"),
				new KeyValuePair<short, string>(188, "Costa Rica"),
				new KeyValuePair<short, string>(191, "Croatia"),
				new KeyValuePair<short, string>(192, "Cuba"),
				new KeyValuePair<short, string>(531, "Curaçao"),
				new KeyValuePair<short, string>(196, "Cyprus"),
				new KeyValuePair<short, string>(203, "Czech Republic"),
				new KeyValuePair<short, string>(208, "Denmark"),
				new KeyValuePair<short, string>(262, "Djibouti"),
				new KeyValuePair<short, string>(212, "Dominica"),
				new KeyValuePair<short, string>(214, "Dominican Republic"),
				new KeyValuePair<short, string>(218, "Ecuador"),
				new KeyValuePair<short, string>(818, "Egypt"),
				new KeyValuePair<short, string>(222, "El Salvador"),
				new KeyValuePair<short, string>(226, "Equatorial Guinea"),
				new KeyValuePair<short, string>(232, "Eritrea"),
				new KeyValuePair<short, string>(233, "Estonia"),
				new KeyValuePair<short, string>(231, "Ethiopia"),
				new KeyValuePair<short, string>(238, "Falkland Islands (Malvinas)"),
				new KeyValuePair<short, string>(234, "Faroe Islands"),
				new KeyValuePair<short, string>(242, "Fiji"),
				new KeyValuePair<short, string>(246, "Finland"),
				new KeyValuePair<short, string>(250, "France"),
				new KeyValuePair<short, string>(254, "French Guiana"),
				new KeyValuePair<short, string>(258, "French Polynesia"),
				new KeyValuePair<short, string>(260, "French Southern Territories"),
				new KeyValuePair<short, string>(266, "Gabon"),
				new KeyValuePair<short, string>(270, "Gambia"),
				new KeyValuePair<short, string>(274, "Gaza Strip (Palestine)"),
				new KeyValuePair<short, string>(268, "Georgia"),
				new KeyValuePair<short, string>(276, "Germany"),
				new KeyValuePair<short, string>(288, "Ghana"),
				new KeyValuePair<short, string>(292, "Gibraltar"),
				new KeyValuePair<short, string>(300, "Greece"),
				new KeyValuePair<short, string>(304, "Greenland"),
				new KeyValuePair<short, string>(308, "Grenada"),
				new KeyValuePair<short, string>(312, "Guadeloupe"),
				new KeyValuePair<short, string>(316, "Guam"),
				new KeyValuePair<short, string>(320, "Guatemala"),
				new KeyValuePair<short, string>(831, "Guernsey"),
				new KeyValuePair<short, string>(324, "Guinea"),
				new KeyValuePair<short, string>(624, "Guinea-Bissau"),
				new KeyValuePair<short, string>(328, "Guyana"),
				new KeyValuePair<short, string>(332, "Haiti"),
				new KeyValuePair<short, string>(334, "Heard Island and McDonald Islands"),
				new KeyValuePair<short, string>(336, "Holy See (Vatican City State)"),
				new KeyValuePair<short, string>(340, "Honduras"),
				new KeyValuePair<short, string>(344, "Hong Kong"),
				new KeyValuePair<short, string>(348, "Hungary"),
				new KeyValuePair<short, string>(352, "Iceland"),
				new KeyValuePair<short, string>(356, "India"),
				new KeyValuePair<short, string>(360, "Indonesia"),
				new KeyValuePair<short, string>(364, "Iran, Islamic Republic of"),
				new KeyValuePair<short, string>(368, "Iraq"),
				new KeyValuePair<short, string>(372, "Ireland"),
				new KeyValuePair<short, string>(833, "Isle of Man"),
				new KeyValuePair<short, string>(376, "Israel"),
				new KeyValuePair<short, string>(380, "Italy"),
				new KeyValuePair<short, string>(384, "Ivory Coast"),
				new KeyValuePair<short, string>(388, "Jamaica"),
				new KeyValuePair<short, string>(392, "Japan"),
				new KeyValuePair<short, string>(832, "Jersey"),
				new KeyValuePair<short, string>(400, "Jordan"),
				new KeyValuePair<short, string>(398, "Kazakhstan"),
				new KeyValuePair<short, string>(404, "Kenya"),
				new KeyValuePair<short, string>(296, "Kiribati"),
				new KeyValuePair<short, string>(408, "Korea, Democratic People's Republic of"),
				new KeyValuePair<short, string>(410, "Korea, Republic of"),
				new KeyValuePair<short, string>(414, "Kuwait"),
				new KeyValuePair<short, string>(417, "Kyrgyzstan"),
				new KeyValuePair<short, string>(418, "Lao People's Democratic Republic"),
				new KeyValuePair<short, string>(428, "Latvia"),
				new KeyValuePair<short, string>(422, "Lebanon"),
				new KeyValuePair<short, string>(426, "Lesotho"),
				new KeyValuePair<short, string>(430, "Liberia"),
				new KeyValuePair<short, string>(434, "Libya"),
				new KeyValuePair<short, string>(438, "Liechtenstein"),
				new KeyValuePair<short, string>(440, "Lithuania"),
				new KeyValuePair<short, string>(442, "Luxembourg"),
				new KeyValuePair<short, string>(446, "Macao"),
				new KeyValuePair<short, string>(807, "Macedonia, the former Yugoslav Republic of"),
				new KeyValuePair<short, string>(450, "Madagascar"),
				new KeyValuePair<short, string>(454, "Malawi"),
				new KeyValuePair<short, string>(458, "Malaysia"),
				new KeyValuePair<short, string>(462, "Maldives"),
				new KeyValuePair<short, string>(466, "Mali"),
				new KeyValuePair<short, string>(470, "Malta"),
				new KeyValuePair<short, string>(584, "Marshall Islands"),
				new KeyValuePair<short, string>(474, "Martinique"),
				new KeyValuePair<short, string>(478, "Mauritania"),
				new KeyValuePair<short, string>(480, "Mauritius"),
				new KeyValuePair<short, string>(175, "Mayotte"),
				new KeyValuePair<short, string>(484, "Mexico"),
				new KeyValuePair<short, string>(583, "Micronesia, Federated States of"),
				new KeyValuePair<short, string>(498, "Moldova, Republic of"),
				new KeyValuePair<short, string>(492, "Monaco"),
				new KeyValuePair<short, string>(496, "Mongolia"),
				new KeyValuePair<short, string>(499, "Montenegro"),
				new KeyValuePair<short, string>(500, "Montserrat"),
				new KeyValuePair<short, string>(504, "Morocco"),
				new KeyValuePair<short, string>(508, "Mozambique"),
				new KeyValuePair<short, string>(104, "Myanmar"),
				new KeyValuePair<short, string>(516, "Namibia"),
				new KeyValuePair<short, string>(520, "Nauru"),
				new KeyValuePair<short, string>(524, "Nepal"),
				new KeyValuePair<short, string>(528, "Netherlands"),
				new KeyValuePair<short, string>(540, "New Caledonia"),
				new KeyValuePair<short, string>(554, "New Zealand"),
				new KeyValuePair<short, string>(558, "Nicaragua"),
				new KeyValuePair<short, string>(562, "Niger"),
				new KeyValuePair<short, string>(566, "Nigeria"),
				new KeyValuePair<short, string>(570, "Niue"),
				new KeyValuePair<short, string>(574, "Norfolk Island"),
				new KeyValuePair<short, string>(580, "Northern Mariana Islands"),
				new KeyValuePair<short, string>(578, "Norway"),
				new KeyValuePair<short, string>(512, "Oman"),
				new KeyValuePair<short, string>(586, "Pakistan"),
				new KeyValuePair<short, string>(585, "Palau"),
				new KeyValuePair<short, string>(275, "Palestinian Territory, Occupied"),
				new KeyValuePair<short, string>(591, "Panama"),
				new KeyValuePair<short, string>(598, "Papua New Guinea"),
				new KeyValuePair<short, string>(600, "Paraguay"),
				new KeyValuePair<short, string>(604, "Peru"),
				new KeyValuePair<short, string>(608, "Philippines"),
				new KeyValuePair<short, string>(612, "Pitcairn"),
				new KeyValuePair<short, string>(616, "Poland"),
				new KeyValuePair<short, string>(620, "Portugal"),
				new KeyValuePair<short, string>(630, "Puerto Rico"),
				new KeyValuePair<short, string>(634, "Qatar"),
				new KeyValuePair<short, string>(638, "Réunion"),
				new KeyValuePair<short, string>(642, "Romania"),
				new KeyValuePair<short, string>(643, "Russian Federation"),
				new KeyValuePair<short, string>(646, "Rwanda"),
				new KeyValuePair<short, string>(652, "Saint Barthélemy"),
				new KeyValuePair<short, string>(654, "Saint Helena, Ascension and Tristan da Cunha"),
				new KeyValuePair<short, string>(659, "Saint Kitts and Nevis"),
				new KeyValuePair<short, string>(662, "Saint Lucia"),
				new KeyValuePair<short, string>(663, "Saint Martin (French part)"),
				new KeyValuePair<short, string>(666, "Saint Pierre and Miquelon"),
				new KeyValuePair<short, string>(670, "Saint Vincent and the Grenadines"),
				new KeyValuePair<short, string>(882, "Samoa"),
				new KeyValuePair<short, string>(674, "San Marino"),
				new KeyValuePair<short, string>(678, "Sao Tome and Principe"),
				new KeyValuePair<short, string>(682, "Saudi Arabia"),
				new KeyValuePair<short, string>(686, "Senegal"),
				new KeyValuePair<short, string>(688, "Serbia"),
				new KeyValuePair<short, string>(690, "Seychelles"),
				new KeyValuePair<short, string>(694, "Sierra Leone"),
				new KeyValuePair<short, string>(702, "Singapore"),
				new KeyValuePair<short, string>(534, "Sint Maarten (Dutch part)"),
				new KeyValuePair<short, string>(703, "Slovakia"),
				new KeyValuePair<short, string>(705, "Slovenia"),
				new KeyValuePair<short, string>(90, "Solomon Islands"),
				new KeyValuePair<short, string>(706, "Somalia"),
				new KeyValuePair<short, string>(710, "South Africa"),
				new KeyValuePair<short, string>(239, "South Georgia and the South Sandwich Islands"),
				new KeyValuePair<short, string>(728, "South Sudan"),
				new KeyValuePair<short, string>(724, "Spain"),
				new KeyValuePair<short, string>(144, "Sri Lanka"),
				new KeyValuePair<short, string>(729, "Sudan"),
				new KeyValuePair<short, string>(740, "Suriname"),
				new KeyValuePair<short, string>(744, "Svalbard and Jan Mayen"),
				new KeyValuePair<short, string>(748, "Swaziland"),
				new KeyValuePair<short, string>(752, "Sweden"),
				new KeyValuePair<short, string>(756, "Switzerland"),
				new KeyValuePair<short, string>(760, "Syrian Arab Republic"),
				new KeyValuePair<short, string>(158, "Taiwan, Province of China"),
				new KeyValuePair<short, string>(762, "Tajikistan"),
				new KeyValuePair<short, string>(834, "Tanzania, United Republic of"),
				new KeyValuePair<short, string>(764, "Thailand"),
				new KeyValuePair<short, string>(626, "Timor-Leste"),
				new KeyValuePair<short, string>(768, "Togo"),
				new KeyValuePair<short, string>(772, "Tokelau"),
				new KeyValuePair<short, string>(776, "Tonga"),
				new KeyValuePair<short, string>(780, "Trinidad and Tobago"),
				new KeyValuePair<short, string>(788, "Tunisia"),
				new KeyValuePair<short, string>(792, "Turkey"),
				new KeyValuePair<short, string>(795, "Turkmenistan"),
				new KeyValuePair<short, string>(796, "Turks and Caicos Islands"),
				new KeyValuePair<short, string>(798, "Tuvalu"),
				new KeyValuePair<short, string>(800, "Uganda"),
				new KeyValuePair<short, string>(804, "Ukraine"),
				new KeyValuePair<short, string>(784, "United Arab Emirates"),
				new KeyValuePair<short, string>(826, "United Kingdom"),
				new KeyValuePair<short, string>(840, "United States"),
				new KeyValuePair<short, string>(581, "United States Minor Outlying Islands"),
				new KeyValuePair<short, string>(858, "Uruguay"),
				new KeyValuePair<short, string>(860, "Uzbekistan"),
				new KeyValuePair<short, string>(548, "Vanuatu"),
				new KeyValuePair<short, string>(862, "Venezuela, Bolivarian Republic of"),
				new KeyValuePair<short, string>(704, "Viet Nam"),
				new KeyValuePair<short, string>(92, "Virgin Islands, British"),
				new KeyValuePair<short, string>(850, "Virgin Islands, U.S."),
				new KeyValuePair<short, string>(876, "Wallis and Futuna"),
				new KeyValuePair<short, string>(732, "Western Sahara"),
				new KeyValuePair<short, string>(887, "Yemen"),
				new KeyValuePair<short, string>(894, "Zambia"),
				new KeyValuePair<short, string>(716, "Zimbabwe"),
			};
		}

		/// <summary>
		/// Draws an etched horizontal rule across the full width, a gray line with a white line one
		/// pixel below it, placed to sit just above the Activate and Cancel buttons.
		/// </summary>
		private void formActivation_Paint(object sender, PaintEventArgs e) {
			// Measured from the outer form height, which includes the title bar and borders, not
			// from ClientSize; the 90 offset was chosen to match this layout, so moving the bottom
			// buttons means adjusting this value too.
			int y = this.Height - 90;
			int w = this.Width;
			Pen p = new Pen(Color.Gray);

			e.Graphics.DrawLine(p, 0, y, w, y);

			// The same pen is reused with a new color instead of allocating a second one.
			p.Color = Color.White;
			e.Graphics.DrawLine(p, 0, y + 1, w, y + 1);
			// The pen is created on every paint, so it is disposed here to release its GDI handle
			// each time.
			p.Dispose();
		}


		/// <summary>
		/// Opens the purchase page in the user's default browser by handing the address to the
		/// shell.
		/// </summary>
		private void buttonPurchase_Click(object sender, EventArgs e) {
			// The wait cursor covers the time the shell takes to launch the browser, which can be
			// noticeable.
			this.Cursor = Cursors.WaitCursor;
			try {
				System.Diagnostics.Process.Start("https://www.garnelix.example/products/thinkdkim/?ref=app");
			} catch (Exception ex) {
				// Any launch failure, such as having no handler registered for the address, is
				// reported in a message box titled with the button's caption instead of escaping
				// the click handler.
				MessageBox.Show(ex.Message, buttonPurchase.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			} finally {
				// Runs whether or not the launch failed, so the wait cursor never stays on the
				// form.
				this.Cursor = null;
			}
		}

		/// <summary>
		/// Validates the form, sends the activation request and, only when the reply carries no
		/// error, writes the license to the registry and closes the dialog with OK. Every early
		/// return leaves the dialog open and the registry unchanged, so the user can correct input
		/// and try again.
		/// </summary>
		private void buttonActivate_Click(object sender, EventArgs e) {
			// Only the five validated fields are trimmed; the optional fields further down are
			// sent exactly as typed.
			string firstName = textBoxFirstName.Text.Trim();
			string lastName = textBoxLastName.Text.Trim();
			string company = textBoxOrganization.Text.Trim();
			string email = textBoxEmail.Text.Trim();
			var productKey = textBoxProductKey.Text.Trim();

			// Every check below runs even after one fails, so the user sees all problems in a
			// single message instead of fixing them one at a time.
			List<string> errors = new List<string>();

			// Both names are required; a name made only of spaces counts as empty because it was
			// trimmed above.
			if (firstName.Length == 0 || lastName.Length == 0) {
				errors.Add("Please enter your full name");
			}
			if (!Utilities.IsValidEmailAddress(email)) {
				errors.Add("Please enter your valid email address");
			}
			// Needs at least two characters after trimming, so "A" is rejected while "AB" passes.
			if (company.Length < 2) {
				errors.Add("Please enter your company/organization name");
			}
			// The key must be exactly 32 hexadecimal characters in either case, so 31 characters
			// or a hyphenated key fails. Trimming first lets pasted keys with surrounding spaces
			// pass, and the designer's MaxLength of 32 stops typing past that length.
			if (!Regex.IsMatch(productKey, "^[a-fA-F0-9]{32}$", RegexOptions.Compiled)) {
				errors.Add("Please enter your valid product key");
			}

			if (errors.Count > 0) {
				// Errors are joined with newlines, so two failures appear as two lines in one box,
				// and the handler returns before any network or registry work.
				MessageBox.Show(String.Join("\n", errors.ToArray()), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// Field names here are the parameter names the activation endpoint reads, so renaming
			// one changes the request the server receives.
			var formData = new NameValueCollection();
			formData.Add("productID", Core.PRODUCT_ID.ToString("N"));
			formData.Add("productKey", productKey);
			// Reads the Windows MachineGuid value from the registry and falls back to an empty
			// string when that value is missing; it identifies the machine the license is being
			// activated on.
			formData.Add("key", (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Cryptography", "MachineGuid", string.Empty));
			formData.Add("firstName", firstName);
			formData.Add("lastName", lastName);
			// Optional fields are neither trimmed nor checked and may be sent empty.
			formData.Add("positionTitle", textBoxPositionTitle.Text);
			formData.Add("organization", company);
			formData.Add("email", email);
			formData.Add("phone", textBoxPhone.Text);
			formData.Add("address", textBoxAddress.Text);
			formData.Add("locality", textBoxLocality.Text);
			formData.Add("region", textBoxRegion.Text);
			formData.Add("zipCode", textBoxZipCode.Text);
			// SelectedValue holds the boxed short key from GetCountries, so it is unboxed as short
			// before formatting; with no selection an empty string is sent, for example "840" for
			// one choice and "" for none.
			formData.Add("country", this.comboBoxCountry.SelectedValue != null ? ((short)this.comboBoxCountry.SelectedValue).ToString() : string.Empty);

			NameValueCollection parameters;

			// Locks every input and the Activate button for the duration of the synchronous upload
			// so a second click cannot start another request; Cancel stays enabled.
			this.textBoxFirstName.Enabled = this.textBoxLastName.Enabled = this.textBoxPositionTitle.Enabled = this.textBoxOrganization.Enabled =
				this.textBoxEmail.Enabled = this.textBoxPhone.Enabled = this.textBoxAddress.Enabled = this.textBoxLocality.Enabled =
				this.textBoxRegion.Enabled = this.textBoxZipCode.Enabled = this.comboBoxCountry.Enabled = this.textBoxProductKey.Enabled =
				this.buttonActivate.Enabled = false;
			// The request body is sent as application/x-www-form-urlencoded text produced by
			// Utilities.ToNameValueString from formData.
			using (var wc = new WebClient()) {
				wc.Headers.Add("Content-Type", "application/x-www-form-urlencoded");

				string response;
				// UploadString blocks the UI thread until the server answers or the request fails.
				try {
					response = wc.UploadString("https://api.garnelix.example/license/activation", Utilities.ToNameValueString(formData));
				} catch (Exception ex) {
					MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					// A transport or HTTP failure shows its message and returns, so nothing is
					// written to the registry; the finally block below still re-enables the inputs
					// before the return completes.
					return;
				} finally {
					// Runs on success and on failure alike, so the form is never left locked after
					// a request.
					this.textBoxFirstName.Enabled = this.textBoxLastName.Enabled = this.textBoxPositionTitle.Enabled = this.textBoxOrganization.Enabled =
						this.textBoxEmail.Enabled = this.textBoxPhone.Enabled = this.textBoxAddress.Enabled = this.textBoxLocality.Enabled =
						this.textBoxRegion.Enabled = this.textBoxZipCode.Enabled = this.comboBoxCountry.Enabled = this.textBoxProductKey.Enabled =
						this.buttonActivate.Enabled = true;
				}

				// The reply body is parsed into name/value pairs; only "errorMessage", "license"
				// and "edition" are read from it.
				parameters = Utilities.ToNameValueCollection(response);
			}

			// Check if the response is an error message
			string errorMessage = parameters["errorMessage"];
			// Any errorMessage entry, even an empty one, is treated as a rejection: the server's
			// own text is shown and the registry is left unchanged.
			if (errorMessage != null) {
				MessageBox.Show(errorMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// Opens the product's key under HKEY_LOCAL_MACHINE for writing, which requires
			// permission to write there.
			using (var sk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\GarneLix\ThinkDKIM for IIS SMTP", true)) {
				// The License and Edition values arrive Base64-encoded in the reply and are stored
				// as raw bytes, not as text.
				sk.SetValue("License", Convert.FromBase64String(parameters["license"]), RegistryValueKind.Binary);
				sk.SetValue("Edition", Convert.FromBase64String(parameters["edition"]), RegistryValueKind.Binary);
			}

			// Confirmation is shown only after both registry values have been written.
			MessageBox.Show("You have successfully activated your license for ThinkDKIM for IIS SMTP.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

			// Update the Core status after changing the license
			Core.RequiresIISRestart = true;
			// OK tells the caller that opened the dialog that activation succeeded, as opposed to
			// the Cancel result from the Cancel button or Escape.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
