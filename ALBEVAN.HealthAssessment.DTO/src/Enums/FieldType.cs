/*
 * Lists the input kinds a form field can take, from plain Text and Number to structured ones such
 * as Matrix, Signature and RadioDefined. Values follow declaration order.
 */
using System;

namespace ALBEVAN.HealthAssessment.DTO.Enums
{
    public enum FieldType
    {
        Address,
        Checkbox,
        CreditCard,
        DateTime,
        Email,
        Embed,
        File,
        Matrix,
        Name,
        Number,
        Phone,
        Product,
        Radio,
        RadioDefined,
        RadioWordy,
        RichText,
        Section,
        Select,
        Signature,
        Text,
        TextArea,
        Dropdown,
        SingleCheckbox
    }
}
