/*
 * Adds an AutoMapper shortcut that leaves one destination member unmapped in a single call.
 */
using System;
using System.Linq.Expressions;
using AutoMapper;

namespace Solrifen.Extensions
{
    public static class MappingExtensions
    {
        /// <summary>
        /// Leaves the destination member unmapped.
        /// </summary>
        public static IMappingExpression<TSource, TDestination> Ignore<TSource, TDestination, TMember>(this IMappingExpression<TSource, TDestination> map, Expression<Func<TDestination, TMember>> member)
        {
            // The same mapping expression comes back, so further ForMember calls can be chained.
            return map.ForMember(member, opt => opt.Ignore());
        }
    }
}
