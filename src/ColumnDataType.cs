/*
 * Kinds of value a column can hold, numbered from 1 through 7.
 */
using System;

namespace Qualero.LineGene.Models
{
    public enum ColumnDataType
    {
        String = 1,
        Integer = 2,
        Double = 3,
        DateTime = 4,
        Boolean = 5,
        Color = 6,
        Date = 7,
    }
}
