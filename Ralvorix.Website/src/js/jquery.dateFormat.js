
// The pages format dates with $.dateFormat.date(value, format).
jQuery.dateFormat = jQuery.format;
