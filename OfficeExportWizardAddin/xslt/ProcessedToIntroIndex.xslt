<?xml version="1.0"?>
<!-- The start page, index.html: the document's title, author and comments, and links to the other views -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
	xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" exclude-result-prefixes="xsi">
	<xsl:include href="Parts.xslt"/>
	<xsl:variable name="images" select="'none'"/>
	<xsl:variable name="notes" select="false()"/>

	<xsl:template match="/">
		<xsl:call-template name="page">
			<xsl:with-param name="title" select="*/Meta/Title"/>
			<xsl:with-param name="body">
				<h1><xsl:value-of select="*/Meta/Title"/></h1>
				<p><xsl:value-of select="*/Meta/Author"/></p>
				<p><xsl:value-of select="*/Meta/Comments"/></p>
				<ul>
					<li><a href="contents.html">Contents</a></li>
					<li><a href="outline.html">Outline</a></li>
					<li><a href="handout.html">Handout</a></li>
				</ul>
			</xsl:with-param>
		</xsl:call-template>
	</xsl:template>
</xsl:stylesheet>
