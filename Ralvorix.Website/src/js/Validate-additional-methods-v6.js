
// The console's own rules (the classes of its inputs), after jQuery Validation's additional methods.
// No markup signs (< or >).
$.validator.addMethod("nospecialsigns", function (value, element) {
    return this.optional(element) || !/[<>]/.test(value);
}, "[lost: nospecialsigns message]");

// A NetBIOS name, or Domain\Computername: each part 1 to 15 characters without \ / : * ? " < > |.
$.validator.addMethod("netbios", function (value, element) {
    return this.optional(element) || /^[^\\\/:*?"<>|]{1,15}(\\[^\\\/:*?"<>|]{1,15})?$/.test(value);
}, "[lost: netbios message]");

// A user name (or access key) without leading or trailing spaces.
$.validator.addMethod("usernamecheck", function (value, element) {
    return this.optional(element) || value == $.trim(value);
}, "[lost: usernamecheck message]");

// A JSON text.
$.validator.addMethod("json", function (value, element) {
    if (this.optional(element)) return true;
    try {
        JSON.parse(value);
        return true;
    } catch (e) {
        return false;
    }
}, "[lost: json message]");
