/*
 * The name under which AutocadUtilities and BeldalioAutocadNpEnviro ask for TransactionHelper:
 * the same shared transaction on the active document's database.
 */
internal class AutocadTransactionHelper : TransactionHelper
{
}
