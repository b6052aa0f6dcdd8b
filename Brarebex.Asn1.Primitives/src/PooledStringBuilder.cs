/*
 * Lends out StringBuilder wrappers from a shared pool created with size 32, so repeated text
 * building can reuse builders. GetInstance takes one, callers append to Builder, and
 * ToStringAndFree returns the text and hands the wrapper back to the pool that made it. Free
 * clears and returns only builders whose capacity is at most 1024; larger ones are not put back.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Text;

using Brarebex.IO;

namespace Brarebex.Asn1.Primitives
{
    // used to pool string builders
    class PooledStringBuilder
    {
        private static readonly Pool<PooledStringBuilder> s_poolInstance = CreatePool(32);
        /// <summary>
        /// The pool that created this instance, used by Free.
        /// </summary>
        private readonly Pool<PooledStringBuilder> _Pool;
        public readonly StringBuilder Builder = new StringBuilder();

        private PooledStringBuilder(Pool<PooledStringBuilder> pool)
        {
            Debug.Assert(pool != null);
            this._Pool = pool;
        }

        public int Length => this.Builder.Length;


        public void Free()
        {
            var builder = this.Builder;

            if (builder.Capacity <= 1024)
            {
                builder.Clear(); // Clear length
                _Pool.Free(this);
            }
        }

        [Obsolete("Consider calling ToStringAndFree instead.")]
        public new string ToString()
        {
            return this.Builder.ToString();
        }

        public string ToStringAndFree()
        {
            string tmp = Builder.ToString();
            Free();
            return tmp;
        }


        public string ToStringAndFree(int startIndex, int length)
        {
            string tmp = Builder.ToString(startIndex, length);
            Free();
            return tmp;
        }

        public static Pool<PooledStringBuilder> CreatePool(int size = 32)
        {
            Pool<PooledStringBuilder> pool = null;
            // pool is declared before the lambda so the lambda can capture it and link each new
            // instance to this pool.
            pool = new Pool<PooledStringBuilder>(() => new PooledStringBuilder(pool), size);
            return pool;
        }

        public static PooledStringBuilder GetInstance()
        {
            PooledStringBuilder builder = s_poolInstance.Allocate();
            // Free clears a builder before returning it, so one taken from the pool starts empty.
            Debug.Assert(builder.Builder.Length == 0);
            return builder;
        }

        public static implicit operator StringBuilder(PooledStringBuilder obj)
        {
            return obj.Builder;
        }

    }





}
